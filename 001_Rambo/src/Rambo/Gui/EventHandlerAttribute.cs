using System;

namespace Rambo.Gui
{
	/// <summary>
	/// Marks a method of a dialog as a handler that a DialogTabsManager (or any ActionEntry) may
	/// call by name, e.g. when a tab is selected.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public class EventHandlerAttribute : Attribute
	{
	}
}
