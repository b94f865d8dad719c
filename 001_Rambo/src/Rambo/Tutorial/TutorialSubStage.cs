using System;
using System.Collections.Generic;
using JsonFx.Json;
using Rambo.Gui.Controllers;
using Rambo.Tutorial.Helpers;

namespace Rambo.Tutorial
{
    /// <summary>
    /// One step of a tutorial stage: start actions run on the helpers, an optional message from the NPC and the
    /// skip action that ends the step. An action is an object with "type", "value" and further keys handed to the
    /// helper as its additional parameters. The "Tutorial/common" file is a sub stage too: its start actions run
    /// before every step's own.
    /// </summary>
    public class TutorialSubStage
    {
        private const string _typeKey = "type";
        private const string _valueKey = "value";

        [JsonName("name")] public string Name { get; set; }
        [JsonName("message")] public string Message { get; set; }
        [JsonName("messageType")] public string MessageType { get; set; }
        [JsonName("npcLocation")] public TutorialNpc.NpcLocation NpcLocation { get; set; }
        [JsonName("additionalInfo")] public Dictionary<string, string> AdditionalInfo { get; set; }
        [JsonName("startActions")] public List<Dictionary<string, string>> StartActions { get; set; }
        [JsonName("skipAction")] public Dictionary<string, string> SkipAction { get; set; }

        public void RunStartActions(List<BaseHelper> helpers)
        {
            if (StartActions == null)
            {
                return;
            }

            foreach (Dictionary<string, string> action in StartActions)
            {
                var type = (TutorStartActionType)Enum.Parse(typeof(TutorStartActionType), action[_typeKey], true);
                foreach (BaseHelper helper in helpers)
                {
                    helper.ProcessAction(type, GetValue(action), GetParams(action));
                }
            }
        }

        /// <summary>
        /// Sets the helpers waiting for the skip action; false when the step has none and ends at once.
        /// </summary>
        public bool RunSkipAction(List<BaseHelper> helpers)
        {
            if (SkipAction == null)
            {
                return false;
            }

            var type = (TutorSkipActionType)Enum.Parse(typeof(TutorSkipActionType), SkipAction[_typeKey], true);
            foreach (BaseHelper helper in helpers)
            {
                helper.ProcessDefferedAction(type, GetValue(SkipAction), GetParams(SkipAction));
                helper.ProcessSkipAction(type, GetValue(SkipAction), GetParams(SkipAction));
            }
            return true;
        }

        private static string GetValue(Dictionary<string, string> action)
        {
            string value;
            return action.TryGetValue(_valueKey, out value) ? value : null;
        }

        private static Dictionary<string, string> GetParams(Dictionary<string, string> action)
        {
            var additionalParams = new Dictionary<string, string>(action);
            additionalParams.Remove(_typeKey);
            additionalParams.Remove(_valueKey);
            return additionalParams;
        }
    }
}
