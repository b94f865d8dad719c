using UnityEngine;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// Lists the player's heroes taken off their places when the player left or was removed from
	/// the clan.
	/// </summary>
	public class HeroRemovedDialog : GuiController
	{
		[SerializeField]
		private RemovedHeroItem _itemPrefab;
		[SerializeField]
		private Transform _container;

		/// <summary>
		/// Ids the player no longer has are skipped.
		/// </summary>
		public void Init(int[] heroIds)
		{
			_container.RemoveAllChildren();

			var heroes = _logic.Data.self.heroes;
			foreach (var heroId in heroIds)
			{
				if (!heroes.ContainsKey(heroId))
				{
					continue;
				}
				var hero = heroes[heroId];
				var def = _logic.Defs.heroes[hero.defId];
				var item = _itemPrefab.gameObject.InstantiateInParent<RemovedHeroItem>(_container, false);
				item.Init(def.name, def.smallIcon, hero.level);
			}
		}

		public void OnCloseClicked()
		{
			Close();
		}
	}
}
