namespace Rambo.Gui.Data
{
	/// <summary>
	/// What an increase on an info row comes from; each kind is shown in its tint: an upgrade in
	/// green, a skill bonus in the blue of hero skills.
	/// </summary>
	public enum InfoIncreaseIconType
	{
		Upgrade = (int) TintedIcon.TintColor.Green,
		Skill = (int) TintedIcon.TintColor.Blue
	}
}
