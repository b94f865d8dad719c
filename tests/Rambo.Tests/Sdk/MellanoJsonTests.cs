/*
 * Writes an UpdateProfileRequest, parses its text with JsonFx into untyped dictionaries and checks
 * the body under "update_profile". Plain fields are written as they are. Profile fields are
 * wrapped as objects with an op and a value. Properties that were never set do not appear.
 */
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Rambo.Mellano;
using Xunit;

namespace Rambo.Tests.Sdk
{
    public class MellanoJsonTests
    {
        /// <summary>
        /// UpdateProfileRequest writes itself, reads the text back, drops the nulls and writes again with each
        /// [UpdateProfileSet] value wrapped as {"op":"SET","value":v}.
        /// </summary>
        [Fact]
        public void UpdateProfileIsWrittenReadBackAndRewritten()
        {
            // FbScopedId and Country are left unset, so the request should omit them.
            var request = new UpdateProfileRequest { DistinctId = "d-1", AppUserId = "u-1", IfTester = true, RegDate = 1765680000000L };

            var text = Encoding.UTF8.GetString(request.Serialize());
            var body = (Dictionary<string, object>)JsonReader.Deserialize<Dictionary<string, object>>(text)["update_profile"];

            Assert.Equal("d-1", body["distinct_id"]);
            // The request's own RequestId is written into the body.
            Assert.Equal(request.RequestId, body["request_id"]);
            Assert.Equal("YOUR_APP_ID", body["app_id"]);
            // IfTester appears twice: unwrapped as debug, and wrapped as if_tester.
            Assert.Equal(true, body["debug"]);
            var appUserId = (Dictionary<string, object>)body["app_user_id"];
            Assert.Equal("SET", appUserId["op"]);
            Assert.Equal("u-1", appUserId["value"]);
            Assert.Equal(true, ((Dictionary<string, object>)body["if_tester"])["value"]);
            // The long date keeps its full value in the wrapped form.
            Assert.Equal(1765680000000L, ((Dictionary<string, object>)body["reg_date"])["value"]);
            Assert.False(body.ContainsKey("fb_scoped_id"));
            Assert.False(body.ContainsKey("country"));
        }
    }
}
