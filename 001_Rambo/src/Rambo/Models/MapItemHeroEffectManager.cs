/*
 * Tracks, for each map item, which heroes' range building boost currently reaches it, updating a
 * table on item creation, movement and destruction events from the map model. When a hero place
 * moves, items inside its skill radius gain that hero and every other tracked item loses it; when
 * any other item moves, each hero place is checked against that one item. GetAffectingHeroes reads
 * the table, or computes a fresh answer for a given position, and Dispose unsubscribes from the
 * map events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class MapItemHeroEffectManager : IDisposable
    {
        /// <summary>
        /// Item id to ids of heroes whose boost reaches it; lists are emptied rather than removed
        /// when heroes leave.
        /// </summary>
        private readonly Dictionary<int, List<int>> _affectingHeroes = new Dictionary<int, List<int>>();
        private readonly HeroesModel _heroesModel;
        private readonly MapModel _mapModel;

        public MapItemHeroEffectManager(MapModel mapModel, HeroesModel heroesModel)
        {
            _heroesModel = heroesModel;
            _mapModel = mapModel;

            _mapModel.MapItemModelCreated += OnMapItemModelCreated;
            _mapModel.MapItemModelDestroyed += OnMapItemModelDestroyed;
        }

        /// <summary>
        /// Returns a copy of the stored list, or an empty array for an item that is not tracked.
        /// </summary>
        public int[] GetAffectingHeroes(int itemId)
        {
            List<int> result;
            if (_affectingHeroes.TryGetValue(itemId, out result))
                return result.ToArray();
            return new int[0];
        }

        /// <summary>
        /// Computes for the given position without touching the table; a hero counts only when the
        /// item accepts its boost (non-null modifier) and lies within the skill radius of the hero
        /// place.
        /// </summary>
        public int[] GetAffectingHeroes(int itemId, UnityEngine.Vector2 itemPosition)
        {
            List<int> result = new List<int>();

            foreach (var heroPlace in _mapModel.GetMapItems<HeroPlaceModel>())
            {
                var heroSkillRangeEffect = heroPlace.HeroSkillDef.effects.FirstOrDefault(effect => effect.rangeBuildingBoost != null);
                if (heroSkillRangeEffect == null)
                    continue;
                var itemModifier = _mapModel.GetMapItem(itemId).ApplyBoostSkillEffects(heroPlace.Hero.BattleSkillDef, heroPlace.Hero.CalculateSkillPowerForView(0));
                bool inRadius = itemModifier!=null && _mapModel.BattleMapHelper.isItemInRadius(itemId,
                    (int) itemPosition.x, (int) itemPosition.y, (int) heroPlace.Coords.x, (int) heroPlace.Coords.y, heroSkillRangeEffect.rangeBuildingBoost.radius);
                if (inRadius)
                    result.Add(GetHeroId(heroPlace));
            }

            return result.ToArray();
        }

        private void OnMapItemModelCreated(IMapItemModel mapItem, bool flag)
        {
            // Subscribes to later moves and runs once now, so a new item enters the table
            // immediately.
            mapItem.CoordsChanged += c => OnMapItemCoordsChanged(mapItem);
            OnMapItemCoordsChanged(mapItem);
        }

        private void OnMapItemCoordsChanged(IMapItemModel mapItem)
        {
            var heroPlace = mapItem as HeroPlaceModel;
            if (heroPlace != null)
            {
                OnHeroMoved(heroPlace);
            }
            else
            {
                OnNonHeroMoved(mapItem);
            }
        }

        private void OnNonHeroMoved(IMapItemModel mapItem)
        {
            List<int> list;
            _affectingHeroes.TryGetValue(mapItem.ItemId, out list);

            foreach (var heroPlace in _mapModel.GetMapItems<HeroPlaceModel>())
            {
                var heroSkillRangeEffect =
                    heroPlace.HeroSkillDef.effects.FirstOrDefault(s => s.rangeBuildingBoost != null);
                if (heroSkillRangeEffect == null)
                    continue;
                // A null modifier means the item does not take this boost, so the hero is neither
                // added nor removed.
                var item = mapItem.ApplyBoostSkillEffects(heroPlace.Hero.BattleSkillDef, 1);
                if (item == null)
                    continue;// This happens when building is destroyed.
                bool inRadius = _mapModel.BattleMapHelper.isItemInRadius(mapItem.ItemId,
                    (int) mapItem.Coords.x, (int) mapItem.Coords.y, (int) heroPlace.Coords.x, (int) heroPlace.Coords.y,
                    heroSkillRangeEffect.rangeBuildingBoost.radius);
                int heroId = GetHeroId(heroPlace);
                if (inRadius)
                {
                    if (list == null)
                    {
                        // The list is created only once some hero is in range.
                        _affectingHeroes[mapItem.ItemId] = list = new List<int>();
                    }
                    if (!list.Contains(heroId))
                        list.Add(heroId);
                }
                else if (list != null)
                {
                    list.Remove(heroId);
                }
            }
        }

        /// <summary>
        /// Prefers the key of the current location hero whose mapItemId matches this place's item
        /// id, and falls back to the place's own HeroId.
        /// </summary>
        private int GetHeroId(HeroPlaceModel heroPlace)
        {
            foreach (var hero in _heroesModel.CurrentLocationHeroes)
            {
                var mapItemId = hero.Value.Data.mapItemId;
                if (mapItemId == heroPlace.ItemId && mapItemId != null)
                    return hero.Key;
            }
            return heroPlace.HeroId;
        }

        private void OnHeroMoved(HeroPlaceModel heroPlace)
        {
            var effect =
                heroPlace.HeroSkillDef.effects.FirstOrDefault(s => s.rangeBuildingBoost != null);
            if (effect == null)
                return;

            int[] itemsInRadius = _mapModel.BattleMapHelper.getItemsInRadius(
                (int) heroPlace.Coords.x, (int) heroPlace.Coords.y, effect.rangeBuildingBoost.radius);
            // Starts with every tracked item id; items found in the radius are struck off below,
            // and the hero is removed from all that remain.
            var previousAffectingHeroes = _affectingHeroes.Keys.ToList();

            foreach (var item in itemsInRadius)
            {
                // The hero place never counts as boosting itself.
                if (item == heroPlace.ItemId)
                    continue;

                var itemModifier = _mapModel.GetMapItem(item).ApplyBoostSkillEffects(heroPlace.Hero.BattleSkillDef, 1);
                if (itemModifier == null)
                    continue; // This happens when affecting building is destroyed

                List<int> list;
                if (!_affectingHeroes.TryGetValue(item, out list))
                {
                    _affectingHeroes[item] = list = new List<int>();
                }
                int heroId = GetHeroId(heroPlace);
                if (!list.Contains(heroId))
                    list.Add(heroId);
                previousAffectingHeroes.Remove(item);
            }
            {
                foreach (var item in previousAffectingHeroes)
                {
                    _affectingHeroes[item].Remove(GetHeroId(heroPlace));
                }
            }
        }

        /// <summary>
        /// A destroyed ordinary item is dropped from the table; a destroyed hero place is removed
        /// from every item's list, leaving the keys.
        /// </summary>
        private void OnMapItemModelDestroyed(IMapItemModel mapItem)
        {
            var heroPlace = mapItem as HeroPlaceModel;
            if (heroPlace == null)
            {
                _affectingHeroes.Remove(mapItem.ItemId);
                return;
            }

            foreach (var item in _affectingHeroes.Keys)
            {
                _affectingHeroes[item].Remove(GetHeroId(heroPlace));
            }
        }

        public void Dispose()
        {
            _mapModel.MapItemModelCreated -= OnMapItemModelCreated;
            _mapModel.MapItemModelDestroyed -= OnMapItemModelDestroyed;
        }
    }
}
