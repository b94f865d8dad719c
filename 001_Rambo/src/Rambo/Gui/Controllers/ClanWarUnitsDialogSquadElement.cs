using System;
using elravan.clientapi;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// One squad slot of the guild-war units dialog. It only raises HeroChangeClicked or
	/// UnitChangeClicked and leaves the choice to the listener.
	/// </summary>
	public class ClanWarUnitsDialogSquadElement : MonoBehaviour, IDisposable
	{
		public int SquadId { get; private set; }

		public System.Action<ClanWarUnitsDialogSquadElement> HeroChangeClicked;
		public System.Action<ClanWarUnitsDialogSquadElement> UnitChangeClicked;

		[SerializeField]
		private HeroCardInfoMediator _heroCard;

		[SerializeField]
		private GameObject _addHeroButton;

		[SerializeField]
		private GameObject _addUnitButton;

		[SerializeField]
		private GameObject _unitIcon;

		[SerializeField]
		private Image _unitImage;

		[SerializeField]
		private Text _unitCountText;

		[SerializeField]
		private GameObject _unusedHero;

		[SerializeField]
		private Text _title;

		private ISharedLogic _logic;
		private DataCenter _dataCenter;

		private IResource<Sprite> _unitIconLoader;

		public void Init( ISharedLogic logic, DataCenter dataCenter, int index, int squadId, int attackNumber, bool last, bool disableAdding, bool unused )
		{
			_logic = logic;
			_dataCenter = dataCenter;
			SquadId = squadId;

			// Reset to the empty state first, so a slot with no stored squad, hero or units shows
			// its add buttons instead of stale content.
			InitEmpty();

			if ( unused ) {
			    _unusedHero.SetActive(true);
			}

			DispatchingDictionary<int, ClanWarSquad, ClanWarSquad> squads;

			ClanWarSquad squad;
			// Squads are looked up by attack number, then by squad id. If either level is missing,
			// the slot stays empty.
			if ( logic.Data.self.clanWarSquads != null && logic.Data.self.clanWarSquads.TryGetValue( attackNumber, out squads ) && squads.TryGetValue( squadId, out squad ) )
			{
				InitSquad( squad );
			}

			// The title is one-based: index 0 reads "squad 1".
			_title.text = Locale.Locale.TryGet( "squad" ) + " " + ( index + 1 );

			if ( disableAdding )
			{
				DisableAdding();
			}
		}

		public void HeroChangeClick()
		{
			if ( HeroChangeClicked != null )
			{
				HeroChangeClicked( this );
			}
		}

		public void UnitChangeClick()
		{
			if ( UnitChangeClicked != null )
			{
				UnitChangeClicked( this );
			}
		}

		private void InitEmpty()
		{
			_heroCard.gameObject.SetActive( false );
			_unitIcon.gameObject.SetActive( false );
			_addHeroButton.SetActive( true );
			_addUnitButton.SetActive( true );
		}

		private void InitSquad( Squad squad )
		{
			{
				bool active = squad.heroId != null;
				_heroCard.gameObject.SetActive( active );
				_addHeroButton.SetActive( !active );

				if ( active )
				{					
					_heroCard.InitOwnedHero( _logic, _dataCenter, squad.heroId.Value );
				}
			}

			{
				// A stack with count 0 counts as no units.
				bool active = squad.units != null && squad.units.count != 0;
			    _unitIcon.gameObject.SetActive( active );
			    _addUnitButton.SetActive( !active );
				if ( active )
				{
					UnitDef def = _logic.Defs.units[ squad.units.defId ];
					_unitIconLoader = ResourceStorage.Instance.Get<Sprite>(def.icon);
					_unitIconLoader.GetAsset(sprite => _unitImage.sprite = sprite);

					_unitCountText.text = squad.units.count.ToString();
				}
			}
		}

		public void Dispose()
		{
			HeroChangeClicked = null;
			UnitChangeClicked = null;

			if (_unitIconLoader != null) {
				_unitIconLoader.Dispose();
				_unitIconLoader = null;
			}

		    // Destroy only takes effect at the end of the frame, so detaching first removes the
		    // element from its parent's children at once.
		    transform.SetParent(null);
			Destroy(gameObject);
		}

		public void DisableAdding()
		{
			_addHeroButton.gameObject.SetActive(false);
			_addUnitButton.gameObject.SetActive(false);

			// A non-interactable CanvasGroup blocks input on every child control, including the
			// hero card.
			var canvasGroup = gameObject.AddComponent<CanvasGroup>();
			canvasGroup.interactable = false;
		}
	}
}
