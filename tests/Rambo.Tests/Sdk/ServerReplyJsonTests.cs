/*
 * Parses server reply text the way the client does. JsonFx's JsonReader reads the body into an
 * untyped dictionary, then CoerceType turns the needed part into a typed object. One test reads an
 * error reply into a RequestResult. The other reads a nested dialog, with buttons and actions,
 * into a ServerDialogData.
 */
using System.Collections.Generic;
using Elravan.Server;
using Elravan.Server.Result;
using JsonFx.Json;
using Rambo.Server;
using Xunit;

namespace Rambo.Tests.Sdk
{
    /// <summary>
    /// Server replies read the way the request tasks and ServerDialogHandler read them: the body into an untyped
    /// dictionary, then CoerceType on the part they need.
    /// </summary>
    public class ServerReplyJsonTests
    {
        [Fact]
        public void ErrorReplyCoercesToRequestResult()
        {
            var response = JsonReader.Deserialize<Dictionary<string, object>>("{\"error\":\"ClanLocked\",\"message\":\"clan is busy\"}");

            // The "error" string is mapped to the ServerError enum member of the same name.
            var result = JsonReader.CoerceType<RequestResult>(response);

            Assert.Equal(ServerError.ClanLocked, result.Error);
            Assert.Equal("clan is busy", result.Message);
        }

        [Fact]
        public void DialogOfReplyFillsPrivateSettersAndNestedArrays()
        {
            var reply = "{\"state\":{},\"dialog\":{\"title\":\"t_update\",\"message\":\"m_update\",\"stopProcessing\":true," +
                        "\"buttons\":[{\"title\":\"ok\",\"stopProcessing\":false," +
                        "\"actions\":[{\"action\":\"gotoLink\",\"parameters\":{\"url\":\"market://details\",\"delay\":3}}]}]}}";
            var body = JsonReader.Deserialize<Dictionary<string, object>>(reply);

            // Only the "dialog" sub-dictionary is coerced; "state" is left alone.
            var dialog = JsonReader.CoerceType<ServerDialogData>(body["dialog"]);

            Assert.Equal("t_update", dialog.Title);
            Assert.Equal("m_update", dialog.Message);
            Assert.True(dialog.StopProcessing);
            // The buttons array becomes exactly one button, and its actions become exactly one
            // action.
            var button = Assert.Single(dialog.Buttons);
            Assert.Equal("ok", button.Title);
            Assert.False(button.StopProcessing);
            var action = Assert.Single(button.Actions);
            Assert.Equal("gotoLink", action.Action);
            // Parameters stay untyped, so url is kept as a string and delay is read back as the
            // number 3.
            Assert.Equal("market://details", action.Parameters["url"]);
            Assert.Equal(3, action.Parameters["delay"]);
        }
    }
}
