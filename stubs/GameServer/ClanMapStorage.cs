// Part of the stand-in for the game's server: the clan's carrier as a map of the shared logic
// (rambo.MapStorage), kept in the clan's "map". Each write of the shared logic is handed on as a
// change of the clan under "map", which the clan service sends to every member.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class ClanMapStorage : rambo.MapStorage
    {
        private readonly object _map;
        private readonly Action<JsonArray, JsonNode> _change;

        /// <summary>The clan's map, run on the player's logic; change(path under the clan, value) sends each write.</summary>
        public ClanMapStorage(rambo.Context context, JsonNode map, Action<JsonArray, JsonNode> change) : base(haxe.lang.EmptyObject.EMPTY)
        {
            __hx_ctor_rambo_MapStorage(this, context);
            _map = haxe.Json.parse(map.ToJsonString());
            _change = change;
        }

        public override object _get(haxe.root.Array path)
        {
            var node = _map;
            for (int i = 0; i < path.length && node != null; i++)
            {
                node = haxe.root.Reflect.field(node, haxe.lang.Runtime.toString(path.__get(i)));
            }
            return node;
        }

        public override void _set(haxe.root.Array path, object value)
        {
            haxe.root.Reflect.setField(Parent(path), haxe.lang.Runtime.toString(path.__get(path.length - 1)), value);
            _change(Path(path), JsonNode.Parse(haxe.Json.stringify(value, null, null)));
        }

        public override void _delete(haxe.root.Array path)
        {
            haxe.root.Reflect.deleteField(Parent(path), haxe.lang.Runtime.toString(path.__get(path.length - 1)));
            _change(Path(path), null);
        }

        /// <summary>The carrier's headquarters is its clan headquarters.</summary>
        public override object getHeadquarters()
        {
            var items = _get(new haxe.root.Array(new object[] { "items" }));
            var ids = haxe.root.Reflect.fields(items);
            for (int i = 0; i < ids.length; i++)
            {
                var item = haxe.root.Reflect.field(items, haxe.lang.Runtime.toString(ids.__get(i)));
                var type = context.defs._get(new haxe.root.Array(new object[] { "mapItems", haxe.lang.Runtime.toString(haxe.root.Reflect.field(item, "defId")), "type" }));
                if (haxe.lang.Runtime.toString(type) == "clanHeadquarters")
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>A function of the shared logic (a callback its map rules call) that runs the given code.</summary>
        public static haxe.lang.Function Function(Func<haxe.root.Array, object> code)
        {
            return new Callback(code);
        }

        private class Callback : haxe.lang.Function
        {
            private readonly Func<haxe.root.Array, object> _code;

            public Callback(Func<haxe.root.Array, object> code) : base(-1, -1)
            {
                _code = code;
            }

            public override object __hx_invokeDynamic(haxe.root.Array dynArgs)
            {
                return _code(dynArgs);
            }
        }

        /// <summary>The object holding the path's last key; missing objects on the way are made.</summary>
        private object Parent(haxe.root.Array path)
        {
            var node = _map;
            for (int i = 0; i < path.length - 1; i++)
            {
                var key = haxe.lang.Runtime.toString(path.__get(i));
                if (haxe.root.Reflect.field(node, key) == null)
                {
                    haxe.root.Reflect.setField(node, key, new haxe.lang.DynamicObject());
                }
                node = haxe.root.Reflect.field(node, key);
            }
            return node;
        }

        private static JsonArray Path(haxe.root.Array path)
        {
            var result = new JsonArray("map");
            for (int i = 0; i < path.length; i++)
            {
                result.Add(haxe.lang.Runtime.toString(path.__get(i)));
            }
            return result;
        }
    }
}
