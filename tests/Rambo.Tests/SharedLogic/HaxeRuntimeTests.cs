using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class HaxeRuntimeTests
    {
        [Fact]
        public void FieldHashesMatchTheLiteralsOfTheGeneratedCode()
        {
            Assert.Equal(120, FieldLookup.hash("x"));
            Assert.Equal(1292432058, FieldLookup.hash("type"));
            object point = new DynamicObject(new int[0], new object[0], new[] { 120, 121 }, new double[] { 3, 4 });
            Assert.Equal(4, Runtime.toInt(Reflect.field(point, "y")));
        }

        [Fact]
        public void SerializationUsesTheHaxeFormatBothWays()
        {
            var list = new Array<object>(new object[] { 1, "ab", null, null, 2.5, true, "ab" });
            string text = haxe.Serializer.run(list);

            Assert.Equal("ai1y2:abu2d2.5tR0h", text);
            var back = (Array)haxe.Unserializer.run(text);
            Assert.Equal(7, back.length);
            Assert.Equal("ab", back.__get(6));
            Assert.Null(back.__get(3));
            Assert.Equal(2.5, back.__get(4));
        }

        [Fact]
        public void JsonKeepsWholeNumbersWholeAndRoundTrips()
        {
            object value = haxe.Json.parse("{\"a\":[1,2.5,\"s\",null,true],\"b\":{\"c\":7}}");

            Assert.IsType<int>(((Array)Reflect.field(value, "a")).__get(0));
            Assert.Equal("{\"a\":[1,2.5,\"s\",null,true],\"b\":{\"c\":7}}", haxe.Json.stringify(value, null, null));
        }
    }
}
