/*
 * View for an NPC equipment cell. Battle and preview target the model's NpcMapId, the popup uses
 * the equipment initializer, and the menu is rebuilt whenever the headquarters level changes.
 * OnDestroy removes the HQ subscription made in Init, and the check skips that when Init never
 * ran.
 */
using Elravan.Common;
using Elravan.Server;
using Elravan.Gui;
using Elravan.EventSystems;

using Rambo.Gui;
using Rambo.Gui.Canvases;
using Rambo.Views;
using Rambo.Views.Behaviours;
using Rambo.Fx;


namespace Rambo.GlobalMap
{
	public class EquipView : EnemyView
	{
		public override void Init(GlobalMapItem model, DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
		{
			base.Init(model, dataCenter, guiManager, tickScheduler);
			_dataCenter.MapModel.HeadquartersLevelChanged += OnHqLevelChanged;
		}

		protected override IPopupInitializer CreatePopupInitializer()
		{
			return new EquipMapItemPopupInitializer(_model, _dataCenter, DynamicCanvas.CanvasRect.size);
		}
		
		void OnHqLevelChanged(int level)
		{
			InitMenuButtons();
		}

		protected override string EnemyId
		{
			get
			{
				return _model.NpcMapId;
			}
		}

		public override void OnDestroy()
		{
			if (_dataCenter != null)
			{
				_dataCenter.MapModel.HeadquartersLevelChanged -= OnHqLevelChanged;
			}
			base.OnDestroy();
		}
	}
}
