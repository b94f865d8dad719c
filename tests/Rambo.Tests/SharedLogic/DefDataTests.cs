/*
 * Builds DefData from the shipped definitions and checks its typed views. Map items are created as
 * their own def classes, and hero and skill defs expose their fields. ChildClassFactory creates a
 * TrainingGround for a MapItem whose defId is trainingGround.
 */
using System.IO;
using haxe.root;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class DefDataTests
    {
        /// <summary>
        /// Builds DefData the way NativeSharedLogic.SetDefs does: patched defs, the class factory's
        /// lookup tables, then the typed views (map items by their type, heroes, units).
        /// </summary>
        [Fact]
        public void TheShippedDefinitionsBuildEveryTypedView()
        {
            var context = new rambo.Context(message => { });
            object defs = context.getPatchedDefs(haxe.Json.parse(File.ReadAllText(LogicFixture.AssetPath("Defs/defs.json"))), new string[0]);
            context.setDefs(defs);
            // ChildClassFactory is static, so its two lookup tables must be set from the patched
            // defs before DefData or create use them, and they stay set for later tests.
            lanvetor.ChildClassFactory.defIdToData = Reflect.field(defs, "_defIdToData");
            lanvetor.ChildClassFactory.typeToDef = Reflect.field(defs, "_typeToDef");

            var data = new DefData(defs);

            Assert.IsType<HeroPlaceDef>(data.mapItems["heroPlace"]);
            Assert.IsType<TrainingGroundDef>(data.mapItems["trainingGround"]);
            Assert.True(((TrainingGroundLevelDef)data.mapItems["trainingGround"].levels[0]).capacity > 0);
            Assert.Equal(800, data.heroes["commando"].attackTime);
            Assert.Null(data.heroes["commando"].burst);
            Assert.Equal("damage", data.heroSkills[data.heroes["commando"].skillId].effects[0].unitBoost.stat);
            // create picks the subclass from the object's defId.
            Assert.IsType<TrainingGround>(lanvetor.ChildClassFactory.create<MapItem>("lanvetor.rambo.gameData.MapItem",
                haxe.Json.parse("{\"itemId\":7,\"defId\":\"trainingGround\",\"level\":0,\"coords\":{\"x\":2,\"y\":2},\"state\":{\"stateId\":\"idle\",\"startTime\":0,\"endTime\":0}}")));
        }
    }
}
