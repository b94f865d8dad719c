/*
 * Parses a dialog record into a fixed tree: MissionDialogDef holds an array of dialog elements,
 * and each element may carry a speech, a choice, both, or neither. Each constructor reads its own
 * keys and passes nested objects to the next constructor down, so one call on the root builds the
 * whole tree. Arrays are filled back to front but keep source order. Only choice and speech are
 * optional; every other key is read without a presence check.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class MissionDialogDef
	{
		public MissionDialogDef(object value)
		{
			Array source = (Array) (Runtime.getField(value, "dialogs", 1534143147, true));
			int index = source.length;
			MissionDialogDef_dialogs_element[] items = new MissionDialogDef_dialogs_element[index];
			// The post-decrement in the test means that for 2 dialogs the body runs with index 1
			// and then 0, and the loop ends when index reaches -1.
			while ((index--) > 0)
			{
				items[index] = new MissionDialogDef_dialogs_element(source.__get(index));
			}
			_dialogs = items;
		}

		public MissionDialogDef_dialogs_element[] dialogs
		{
			get { return _get_dialogs();}
		}

		protected MissionDialogDef_dialogs_element[] _dialogs;

		protected MissionDialogDef_dialogs_element[] _get_dialogs()
		{
			return _dialogs;
		}
	}

	public class MissionDialogDef_dialogs_element
	{
		public MissionDialogDef_dialogs_element(object value)
		{
			// An element with neither key leaves both speech and choice null, so code reading an
			// element must check each one separately.
			if (Reflect.hasField(value, "choice"))
			{
				_choice = new MissionDialogDef_dialogs_element_choice(Runtime.getField(value, "choice", 1085259617, true));
			}
			if (Reflect.hasField(value, "speech"))
			{
				_speech = new MissionDialogDef_dialogs_element_speech(Runtime.getField(value, "speech", 989527586, true));
			}
		}

		public MissionDialogDef_dialogs_element_speech speech
		{
			get { return _get_speech();}
		}

		public MissionDialogDef_dialogs_element_choice choice
		{
			get { return _get_choice();}
		}

		protected MissionDialogDef_dialogs_element_choice _choice;

		protected MissionDialogDef_dialogs_element_speech _speech;

		protected MissionDialogDef_dialogs_element_choice _get_choice()
		{
			return _choice;
		}

		protected MissionDialogDef_dialogs_element_speech _get_speech()
		{
			return _speech;
		}
	}

	public class MissionDialogDef_dialogs_element_choice
	{
		public MissionDialogDef_dialogs_element_choice(object value)
		{
			// The npcs and textes arrays are built independently of each other, with every element
			// converted by Runtime.toString; nothing here requires them to have the same length.
			Array npcSource = (Array) (Runtime.getField(value, "npcs", 1225444210, true));
			int npcIndex = npcSource.length;
			string[] npcItems = new string[npcIndex];
			while ((npcIndex--) > 0)
			{
				npcItems[npcIndex] = Runtime.toString(npcSource.__get(npcIndex));
			}
			_npcs = npcItems;
			_subject = Runtime.toString(Runtime.getField(value, "subject", 696779180, true));
			Array textSource = (Array) (Runtime.getField(value, "textes", 1485335131, true));
			int textIndex = textSource.length;
			string[] textItems = new string[textIndex];
			while ((textIndex--) > 0)
			{
				textItems[textIndex] = Runtime.toString(textSource.__get(textIndex));
			}
			_textes = textItems;
		}

		public string[] textes
		{
			get { return _get_textes();}
		}

		public string subject
		{
			get { return _get_subject();}
		}

		public string[] npcs
		{
			get { return _get_npcs();}
		}

		protected string[] _npcs;

		protected string _subject;

		protected string[] _textes;

		protected string[] _get_npcs()
		{
			return _npcs;
		}

		protected string _get_subject()
		{
			return _subject;
		}

		protected string[] _get_textes()
		{
			return _textes;
		}
	}

	public class MissionDialogDef_dialogs_element_speech
	{
		public MissionDialogDef_dialogs_element_speech(object value)
		{
			// All three strings are required and converted with Runtime.toString. Placement is
			// kept as raw text, not parsed.
			_npc = Runtime.toString(Runtime.getField(value, "npc", 5495265, true));
			_placement = Runtime.toString(Runtime.getField(value, "placement", 833530341, true));
			_text = Runtime.toString(Runtime.getField(value, "text", 1291439277, true));
		}

		public string text
		{
			get { return _get_text();}
		}

		public string placement
		{
			get { return _get_placement();}
		}

		public string npc
		{
			get { return _get_npc();}
		}

		protected string _npc;

		protected string _placement;

		protected string _text;

		protected string _get_npc()
		{
			return _npc;
		}

		protected string _get_placement()
		{
			return _placement;
		}

		protected string _get_text()
		{
			return _text;
		}
	}
}
