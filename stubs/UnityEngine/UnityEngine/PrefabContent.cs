// Part of the Unity stand-in: the few wired children of the game's prefabs that its code looks up by name.
// The game's prefabs are not in this tree; Assets/Prefabs/children.json names, by component type and serialized
// array field, the children a blank prefab gets there: {"TrainSquadsMenu": {"_buttons": ["StrengthenSquadsButton"]}},
// (or, for an array of assets such as sprites, the assets), and the entries of a serialized array of plain
// classes: {"SmartLayout": {"_columns": [{"Columns": 5}]}}; by prefab name, the game's components (full type
// names) a prefab carries, "Child/Type" on a child: {"GlobalItemBase": {"components": [...]}} (a prefab wired to a field,
// under "Owner._field": {"ChestInfoDialog._heroConsumableCardPrefab": {"components": [...]}}); named children of a component array with their
// serialized string fields: {"OfferDialog": {"_tabs": [{"name": "Tab0", "_id": "0"}]}} (an enum field by its member's
// name: {"name": "ConsumableTab", "_kind": "Consumable"}; a tab whose toggle calls the owner's method with the tab, the owner's
// tabs in one toggle group: {"name": "HeroTab", "onValueChanged": "TabChanged"}); the children a component finds by
// name with Transform.Find: {"DonateSlider": {"children": ["Back"]}}; a field wired to a child the prefab holds under
// another field, by its name: {"ClanInfoDialog": {"_settingsTab": ["SettingsTab"]}}.
// A shared part's wiring in one prefab goes under "Owner._field" (the owning component's type and its field):
// {"TrainingDialog._tabsManager": {"_tabs": [{"name": "Tab0", "type": "...TrainingDialogTab"}], "_callbacks": [{"_method": "..."}]}};
// a plain entry's [SerializeField] strings and enums (by name) are read too, and its unset object references point at the owner;
// a serializable plain class in a component's field takes its arrays' entries the same way: {"AudioData._audioMap": {"_audios": [...]}}.
// A serialized list of plain entries takes one entry a name (its enum field set to the name, its object list a child,
// its components blank children).
// Under a component type, "inactive" names the fields whose wired child the prefab saves inactive, and "assets" those
// that refer to a prefab asset (made out of the scene, to be instantiated): {"ButtonHelpTooltip": {"assets": ["_tooltipPrefab"]}}.
// Under a component type, "absent" names the engine components its prefab does not carry, which GetComponent then does
// not add: {"ScreenMain": {"absent": ["Canvas"]}} (a screen drawn in the main canvas, not a window of its own).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	internal static class PrefabContent
	{
		private static Dictionary<string, Dictionary<string, JsonElement>> _children;

		private static readonly JsonSerializerOptions _entryOptions = new JsonSerializerOptions
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter() },
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedStrings } }
		};

		/// <summary>Whether children.json holds content for the field under the key.</summary>
		public static bool Holds(string componentType, string field)
		{
			JsonElement entries;
			return Find(componentType, field, out entries);
		}

		public static string[] Children(string componentType, string field)
		{
			JsonElement entries;
			return Find(componentType, field, out entries) && entries[0].ValueKind == JsonValueKind.String
				? entries.Deserialize<string[]>() : null;
		}

		/// <summary>The entries of a serialized array of plain classes, or null.</summary>
		public static System.Array Entries(string componentType, string field, System.Type arrayType)
		{
			JsonElement entries;
			return Find(componentType, field, out entries) && entries[0].ValueKind == JsonValueKind.Object
				? (System.Array)entries.Deserialize(arrayType, _entryOptions) : null;
		}

		/// <summary>The named children of a serialized array of components, with their serialized string fields: [{"name": "Tab0", "_id": "0"}], or null.</summary>
		public static Dictionary<string, string>[] NamedChildren(string componentType, string field)
		{
			JsonElement entries;
			return Find(componentType, field, out entries) && entries[0].ValueKind == JsonValueKind.Object && entries[0].TryGetProperty("name", out _)
				? entries.Deserialize<Dictionary<string, string>[]>() : null;
		}

		private static void SerializedStrings(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			foreach (FieldInfo field in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if ((field.FieldType == typeof(string) || field.FieldType.IsEnum) && field.IsDefined(typeof(SerializeField), false))
				{
					JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
					property.Get = field.GetValue;
					property.Set = field.SetValue;
					info.Properties.Add(property);
				}
			}
		}

		private static bool Find(string componentType, string field, out JsonElement entries)
		{
			if (_children == null)
			{
				string file = Path.Combine(Application.dataPath, "Prefabs", "children.json");
				_children = File.Exists(file)
					? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(file))
					: new Dictionary<string, Dictionary<string, JsonElement>>();
			}
			Dictionary<string, JsonElement> fields;
			entries = default(JsonElement);
			return _children.TryGetValue(componentType, out fields) && fields.TryGetValue(field, out entries) && entries.GetArrayLength() > 0;
		}
	}
}
