/*
 * Immutable title, text and object name triple; the constructor's name argument is stored as
 * ObjectName.
 */
namespace Rambo.Gui.Data
{
	public class StringsEntry
	{
		public string Title { get; private set; }
		public string Text { get; private set; }
		public string ObjectName { get; private set; }

		public StringsEntry( string title, string text, string name )
		{
			Title = title;
			Text = text;
			ObjectName = name;
		}
	}
}
