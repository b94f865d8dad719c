/*
 * Builds a shared-logic context for tests from the definition and state files on disk, with no
 * server involved. AssetPath finds the asset folder by walking up from the test binaries and
 * caches the root it finds. Create patches and installs the definitions, registers their lookup
 * tables with the class factory, and starts the context on a fresh state from NewState. Execute,
 * Get and Resource then drive that context and read it by storage path.
 */
using System.IO;
using haxe.root;

namespace Rambo.Tests.SharedLogic
{
    /// <summary>
    /// Builds a rambo.Context the way NativeSharedLogic does, from the shipped definitions and
    /// new-player state.
    /// </summary>
    internal static class LogicFixture
    {
        /// <summary>
        /// Repository root found by the first AssetPath call and reused after that; it is static,
        /// so every test in the process shares it.
        /// </summary>
        private static string _root;

        public static string AssetPath(string relative)
        {
            if (_root == null)
            {
                var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Rambo.sln")))
                    dir = dir.Parent;
                _root = dir.FullName;
            }
            return Path.Combine(_root, "001_Rambo", "Assets", relative);
        }

        public static rambo.Context Create(params string[] groups)
        {
            var context = new rambo.Context(message => { });
            object defs = context.getPatchedDefs(haxe.Json.parse(File.ReadAllText(AssetPath("Defs/defs.json"))), groups);
            context.setDefs(defs);
            // The factory tables are static fields, so each Create overwrites them for every
            // context made before it.
            lanvetor.ChildClassFactory.defIdToData = Reflect.field(defs, "_defIdToData");
            lanvetor.ChildClassFactory.typeToDef = Reflect.field(defs, "_typeToDef");
            context.init(NewState(), defs, new Array<object>());
            return context;
        }

        /// <summary>
        /// The shipped state file, saved as {data, maps}, in the server's shape as GetWorldTask's
        /// local mode turns it: the first map becomes "map", "data" becomes "self".
        /// </summary>
        public static object NewState()
        {
            object saved = haxe.Json.parse(File.ReadAllText(AssetPath("States/state/state.json")));
            object state = new haxe.lang.DynamicObject();
            Reflect.setField(state, "map", ((Array)Reflect.field(saved, "maps")).__get(0));
            Reflect.setField(state, "self", Reflect.field(saved, "data"));
            return state;
        }

        public static object Execute(rambo.Context context, double time, string name, params object[] args)
        {
            // Each Execute uses the id after self.options.lastCommandId; for example, a stored 7
            // gives command id 8.
            int id = haxe.lang.Runtime.toInt(Get(context, "self", "options", "lastCommandId")) + 1;
            return context.execute(id, time, name, new Array<object>(args));
        }

        public static object Get(rambo.Context context, params object[] path)
        {
            // Path segments are storage keys read from the root, for example ("self", "player",
            // "rating").
            return context.storage._get(new Array<object>(path));
        }

        public static int Resource(rambo.Context context, string name)
        {
            // Reads self.player.resources.<name> and converts it to an int.
            return haxe.lang.Runtime.toInt(Get(context, "self", "player", "resources", name));
        }
    }
}
