// Part of the Unity stand-in: the few wired children of the game's prefabs that its code looks up by name.
// The game's prefabs are not in this tree; Assets/Prefabs/children.json names, by component type and serialized
// array field, the children a blank prefab gets there: {"TrainSquadsMenu": {"_buttons": ["StrengthenSquadsButton"]}};
// by prefab name, the game's components (full type names) a prefab carries: {"GlobalItemBase": {"components": [...]}}.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabContent
	{
		private static Dictionary<string, Dictionary<string, string[]>> _children;

		public static string[] Children(string componentType, string field)
		{
			if (_children == null)
			{
				string file = Path.Combine(Application.dataPath, "Prefabs", "children.json");
				_children = File.Exists(file)
					? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string[]>>>(File.ReadAllText(file))
					: new Dictionary<string, Dictionary<string, string[]>>();
			}
			Dictionary<string, string[]> fields;
			string[] names;
			return _children.TryGetValue(componentType, out fields) && fields.TryGetValue(field, out names) ? names : null;
		}
	}
}
