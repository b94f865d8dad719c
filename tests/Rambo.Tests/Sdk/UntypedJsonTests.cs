using System.Collections.Generic;
using JsonFx.Json;
using Xunit;

namespace Rambo.Tests.Sdk
{
    /// <summary>
    /// The untyped shapes the client casts to, e.g. GameStateManager's (long)data["time"] on a millisecond time.
    /// </summary>
    public class UntypedJsonTests
    {
        [Fact]
        public void NumbersAndArraysKeepTheTypesCallersCastTo()
        {
            var data = JsonReader.Deserialize("{\"time\":1765680000000,\"count\":7,\"rate\":0.5,\"ids\":[1,2]," +
                                              "\"names\":[\"a\",\"b\"],\"mixed\":[1,\"a\"],\"none\":null}") as Dictionary<string, object>;

            Assert.Equal(1765680000000L, (long)data["time"]);
            Assert.Equal(7, (int)data["count"]);
            Assert.Equal(0.5, (double)data["rate"]);
            Assert.Equal(new[] { 1, 2 }, (int[])data["ids"]);
            Assert.Equal(new[] { "a", "b" }, (string[])data["names"]);
            Assert.Equal(new object[] { 1, "a" }, (object[])data["mixed"]);
            Assert.True(data.ContainsKey("none"));
            Assert.Null(data["none"]);
        }
    }
}
