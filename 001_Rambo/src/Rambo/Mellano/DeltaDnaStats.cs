/*
 * Forwards tracked events to the DeltaDNA SDK. InitWithUserId starts the SDK once, using Config
 * values, unless DeltaDNA is disabled. SetData stores the shared logic that each event later
 * receives when it adds its own parameters. SendMellanoEvent converts and records an event only
 * after the SDK has started; otherwise it just logs.
 */
using System;
using DeltaDNA;
using System.Collections.Generic;
using Elravan.SharedLogic;
using Rambo.Configuration;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Mellano
{
    class DeltaDnaStats
    {
        private static ISharedLogic _logic;
        private static bool _started;

        public static void InitWithUserId (string userId)
        {
            if (Config.Instance.DeltaDnaDisabled)
            {
                return;
            }

            // The _started flag makes later calls no-ops, so the user id given at the first start
            // stays in effect.
            if (!_started)
            {
                Singleton<DDNA>.Instance.ClientVersion = Config.Instance.Version;
                Singleton<DDNA>.Instance.StartSDK(Config.Instance.DeltaDnaKey, Config.Instance.DeltaDnaApiUrl, Config.Instance.DeltaDnaEngageUrl, userId);
                _started = true;
            }
        }

        public static void SetData (ISharedLogic logic, DataCenter dataCenter)
        {
            _logic = logic;
        }

        /// <summary>
        /// Both the event name and its parameters come from the TrackEventRequest itself. _logic is
        /// whatever SetData last stored, and it is null before SetData is called.
        /// </summary>
        public static GameEvent ConvertEvent (TrackEventRequest evt, Dictionary<string, string> extraParams)
        {
            var gameEvent = new GameEvent(evt.DDnaEventName());
            evt.AddDDnaParams(gameEvent, _logic, extraParams);
            
            return gameEvent;
        }

        public static void SendMellanoEvent (TrackEventRequest evt, Dictionary<string, string> extraParams)
        {
            // An event sent before start, or while disabled, is dropped rather than queued.
            if (!_started || Config.Instance.DeltaDnaDisabled)
            {
                Debug.Log("The event " + evt.DDnaEventName() + " was not sent to DDNA because the sdk not started yet");
                return;
            }

            var gameEvent = ConvertEvent(evt, extraParams);
            DDNA.Instance.RecordEvent(gameEvent);
        }
    }
}
