/*
 * Reads a replay written by the Haxe serializer as two values: a version integer, then an object
 * holding defs, the initial state, an action batch and an optional duration. Deserialize compares
 * the version with State.VERSION and returns OldReplay or NewReplay instead of throwing, so
 * dataProvider is non-null only on Success. The batch is turned into JSON by haxe.Json and read
 * back with JsonFx into ActionEntry records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using haxe.root;
using haxe.lang;
using rambo.battle;
using JsonFx.Json;

namespace Rambo.Battle.Initialization
{
    public class HaxeSerializedLocalReplay : IBattleDataProvider, IReplayDataProvider
    {
        public enum DeserializeResult
        {
            Success,
            OldReplay,
            NewReplay
        }

        /// <summary>
        /// Both unserialize calls read from the same Unserializer in the order the values were
        /// written: the version first, then the payload.
        /// </summary>
        public static DeserializeResult Deserialize(string replayData, out IReplayDataProvider dataProvider)
        {
            HaxeSerializedLocalReplay replayProvider;
            var unserializer = new haxe.Unserializer(replayData);
            int stateVersion;
            try
            {
                // A first value that is not a boxed int is treated like any parse failure and
                // reported as OldReplay.
                var val = unserializer.unserialize();
                if ((val is int) == false)
                    throw new Exception("old replay format");

                stateVersion = (int) val;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("Exception while deserializing replay: " + e);
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }

            // The version must match exactly. If State.VERSION were 5, a replay tagged 4 would
            // give OldReplay and one tagged 6 would give NewReplay.
            if (stateVersion < State.VERSION)
            {
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }

            if (stateVersion > State.VERSION)
            {
                dataProvider = null;
                return DeserializeResult.NewReplay;
            }

            DynamicObject dynamicObject;
            try
            {
                var val = unserializer.unserialize();
                // A payload that is not a DynamicObject throws InvalidCastException, which the
                // catch also reports as OldReplay.
                dynamicObject = (DynamicObject) val;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("Exception while deserializing replay: " + e);
                dataProvider = null;
                return DeserializeResult.OldReplay;
            }

            replayProvider = new HaxeSerializedLocalReplay();

            replayProvider.Defs = (Defs) Reflect.field(dynamicObject, "defs");
            replayProvider.InitState = (InitState) Reflect.field(dynamicObject, "state");

            // The Haxe dynamic batch is serialized to a JSON string so that JsonFx can build typed
            // ActionEntry objects from it.
            var replayActionsJson = haxe.Json.stringify(Reflect.field(dynamicObject, "batch"), null, null);
            // A replay without a duration field gets a duration of 0.
            replayProvider.BattleDuration =
                        Reflect.hasField(dynamicObject, "duration") ? (int) Reflect.field(dynamicObject, "duration") : 0;
            replayProvider.ReplayActions = JsonReader.Deserialize<ActionEntry[]>(replayActionsJson).ToList();
            dataProvider = replayProvider;
            return DeserializeResult.Success;
        }

        public Defs Defs { get; private set; }
        public InitState InitState { get; private set; }
        public List<ActionEntry> ReplayActions { get; private set; }
        public int BattleDuration { get; private set; }
    }
}
