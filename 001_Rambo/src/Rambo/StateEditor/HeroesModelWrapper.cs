/*
 * Swaps a DataCenter's HeroesModel for this wrapper so that a state editor can show a different
 * hero set. Wrap keeps the current model and installs the wrapper through the public HeroesModel
 * property by reflection. Heroes and OwnerHeroes return the override dictionary built by
 * UpdateHeroes when one exists, and otherwise forward to the kept model. RestoreHeroes drops the
 * override.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Rambo.Models;
using Rambo.SharedLogic;

namespace Rambo.StateEditor
{
    public class HeroesModelWrapper : HeroesModel
    {
        private Dictionary<int, HeroModel> _heroes;
        private HeroesModel _originalHeroesModel;

        public HeroesModelWrapper(ISharedLogic logic, DataCenter dataCenter) : base(logic, dataCenter)
        {
        }

        public override Dictionary<int, HeroModel> Heroes
        {
            // Until UpdateHeroes runs, both properties forward to the kept model; afterwards both
            // return the same override dictionary.
            get { return _heroes ?? _originalHeroesModel.Heroes; }
        }

        public override Dictionary<int, HeroModel> OwnerHeroes
        {
            get { return _heroes ?? _originalHeroesModel.OwnerHeroes; }
        }

        public static void Wrap(DataCenter dataCenter, ISharedLogic logic)
        {
            var wrapper = new HeroesModelWrapper(logic, dataCenter);
            wrapper._originalHeroesModel = dataCenter.HeroesModel;
            DataCenter model = dataCenter;
            HeroesModelWrapper model2 = wrapper;
            PropertyInfo property = model.GetType()
                .GetProperty("HeroesModel", BindingFlags.Public | BindingFlags.Instance);
            property.SetValue(model, model2, null);
        }

        /// <summary>
        /// Each entry maps a string key that parses as an int to a dictionary holding "heroId" and
        /// "level". For example, {"3": {heroId: 12, level: 5}} finds the original hero whose
        /// Data.heroId is 12, sets its level to 5 and stores it under key 3.
        /// </summary>
        public void UpdateHeroes(Dictionary<string, object> heroes)
        {
            _heroes = new Dictionary<int, HeroModel>();
            foreach (var pair in heroes)
            {
                var unitJson = pair.Value as Dictionary<string, object>;
                // An entry without "heroId" leaves heroId null, and int.Parse(null) then throws.
                var heroId = unitJson.ContainsKey("heroId") ? unitJson["heroId"].ToString() : null;
                var heroModelPair = _originalHeroesModel.Heroes
                    .FirstOrDefault(p => p.Value.Data.heroId == int.Parse(heroId));
                // FirstOrDefault on a dictionary returns a default pair with a null Value, so
                // entries that match no hero are skipped.
                if (heroModelPair.Value != null)
                {
                    var hero = heroModelPair.Value;
                    var heroType = hero.GetType();
                    FieldInfo field = heroType.GetField("_level",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    if (field != null)
                    {
                        // The level is written into the same HeroModel instance the kept model
                        // holds, not into a copy. The cast unboxes, so "level" must be boxed as an
                        // int.
                        field.SetValue(heroModelPair.Value, (int) unitJson["level"]);
                    }
                    _heroes.Add(int.Parse(pair.Key), heroModelPair.Value);
                }
            }
        }

        public void RestoreHeroes()
        {
            _heroes = null;
        }
    }
}
