/*
 * Immutable entry for a next-level item list, holding an icon, its scale, texts and an
 * availability state; entries sort so that New ones come first.
 */
using System;

namespace Rambo.Gui.Data
{
	public class NextLevelItemEntry : IComparable<NextLevelItemEntry>
	{
		public enum StateType
		{
			Available,
			New,
			Unavailable
		}

		public string IconId { get; private set; }
		public string Label { get; private set; }
		public string Name { get; private set; }
		public string Description { get; private set; }
		public StateType State { get; private set; }
		public float IconScale { get; private set; }

		public NextLevelItemEntry( string iconId, float iconScale, string label, StateType state, string name, string description )
		{
			Label = label;
			IconId = iconId;
			Name = name;
			State = state;
			Description = description;
			IconScale = iconScale;
		}

		/// <summary>
		/// Orders New before everything else and treats all other pairs as equal, so order within
		/// each group depends on the sort used; a null argument throws.
		/// </summary>
		public int CompareTo(NextLevelItemEntry entry)
		{
			if (State == StateType.New && entry.State != StateType.New)
				return -1;
			if (State != StateType.New && entry.State == StateType.New)
				return 1;
			return 0;
		}
	}
}
