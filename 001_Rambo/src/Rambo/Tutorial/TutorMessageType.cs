/*
 * Chooses, by a name from tutorial data, how a tutorial message is shown. It can be a dialog box
 * (Dialog) or an NPC speech bubble (Speech). Create parses the name without regard to case and
 * returns a private implementation. Show and Close then call the matching NpcDialogManager pair.
 * Both Show methods read optional settings from the substage's AdditionalInfo string dictionary,
 * and either may be null.
 */
using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers;

namespace Rambo.Tutorial
{
    public abstract class TutorMessageType
    {
        protected const string _npcIdKey = "npcId";
        protected const string _messageTypeKey = "messageType";
        protected const string _messageTypeUnitKey = "MessageTypeUnit";
        protected const string _messageTypeActionKey = "MessageTypeAction";
        protected const string _animNameKey = "animName";
        protected const string _animDurationKey = "animDuration";
        protected const string _animCrossFadeKey = "animCrossFade";

        public abstract void Show(string message, NpcDialogManager dialogManager, TutorialSubStage subStage);
        public abstract void Close(NpcDialogManager dialogManager);

        public static TutorMessageType Create(string typeValue)
        {
            // Unknown names make Enum.Parse throw. A numeric string such as "5" parses to an
            // undefined value, falls through the switch and reaches the exception below.
            var type = (Type)Enum.Parse(typeof(Type), typeValue, true);
            switch (type)
            {
                case Type.Dialog:
                    return new DialogTutorMessageType();
                case Type.Speech:
                    return new SpeechTutorMessageType();
            }

            throw new Exception("Unknown TutorMessageType: " + type);
        }

        private enum Type
        {
            Dialog,
            Speech,
        }

        class DialogTutorMessageType : TutorMessageType
        {
            public override void Close(NpcDialogManager dialogManager)
            {
                dialogManager.HideDialog();
            }

            public override void Show(string message, NpcDialogManager dialogManager, TutorialSubStage subStage)
            {
                // ShortMsg is used unless messageType names another DialogType. That name is also
                // matched without regard to case, and a bad name throws.
                var dialogType = NpcDialogManager.DialogType.ShortMsg;
                string attrVal;
                if (subStage.AdditionalInfo != null && subStage.AdditionalInfo.TryGetValue(_messageTypeKey, out attrVal))
                {
                    dialogType = (NpcDialogManager.DialogType)Enum.Parse(typeof(NpcDialogManager.DialogType), attrVal, true);
                }
                dialogManager.ShowDialog(dialogType, message);
            }
        }

        class SpeechTutorMessageType : TutorMessageType
        {
            public override void Close(NpcDialogManager dialogManager)
            {
                dialogManager.HideSpeech();
            }

            public override void Show(string message, NpcDialogManager dialogManager, TutorialSubStage subStage)
            {
                // The defaults are in milliseconds and are divided by 1000 when passed on. For
                // example, 2000 becomes 2.0 s and 200 becomes 0.2 s.
                var animName = "talk01";
                var animDuration = 2000;
                var animCrossFade = 200;
                // Stays null when the substage gives no npcId.
                string npcId = null;
                Dictionary<string, string> info = subStage.AdditionalInfo;
                if (info != null)
                {
                    if (info.ContainsKey(_animNameKey))
                    {
                        animName = info[_animNameKey];
                    }
                    if (info.ContainsKey(_animDurationKey))
                    {
                        // int.Parse throws if the value is not a whole number.
                        animDuration = int.Parse(info[_animDurationKey]);
                    }
                    if (info.ContainsKey(_animCrossFadeKey))
                    {
                        animCrossFade = int.Parse(info[_animCrossFadeKey]);
                    }
                    // The unit and ability modes are switched on in the dialog manager before
                    // ShowSpeech, so they are already set when the speech is shown.
                    if (info.ContainsKey(_messageTypeUnitKey))
                    {
                        dialogManager.SetUnitModeOn(info[_messageTypeUnitKey]);
                    }
                    if (info.ContainsKey(_messageTypeActionKey))
                    {
                        dialogManager.SetAbilityModeOn(info[_messageTypeActionKey]);
                    }
                    if (info.ContainsKey(_npcIdKey))
                    {
                        npcId = info[_npcIdKey];
                    }
                }
                dialogManager.ShowSpeech(npcId, animName, animDuration / 1000.0f, animCrossFade / 1000.0f, message, subStage.NpcLocation);
            }
        }
    }
}
