/*
 * JSON shapes for a server-driven dialog: a dialog has a title, a message, a stop flag and
 * buttons; each button has a title, a stop flag and actions; each action has a name and named
 * parameters. Properties are filled from the keys named in their JsonName attributes.
 */
namespace Rambo.Server
{
    using System.Collections.Generic;
    using JsonFx.Json;

    public class ServerDialogData
    {
        public ServerDialogData()
        {
        }

        [JsonName("title")]
        public string Title { get; private set; }

        [JsonName("message")]
        public string Message { get; private set; }

        /// <summary>
        /// ServerDialogHandler combines this flag with the chosen button's flag.
        /// </summary>
        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }

        [JsonName("buttons")]
        public ServerDialogButtonData[] Buttons { get; private set; }
    }

    public class ServerDialogButtonData
    {
        public ServerDialogButtonData()
        {
        }

        [JsonName("title")]
        public string Title { get; private set; }

        [JsonName("stopProcessing")]
        public bool StopProcessing { get; private set; }

        [JsonName("actions")]
        public ServerButtonAction[] Actions { get; private set; }
    }

    public class ServerButtonAction
    {
        public ServerButtonAction()
        {
        }

        [JsonName("action")]
        public string Action { get; private set; }
        
        /// <summary>
        /// Values are untyped; the handler reads them with ToString.
        /// </summary>
        [JsonName("parameters")]
        public Dictionary<string, object> Parameters { get; private set; }
    }
}
