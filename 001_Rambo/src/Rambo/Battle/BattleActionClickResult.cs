namespace Rambo.Battle
{
	/// <summary>
	/// Success is zero, so a default value reads as Success, not Unknown.
	/// </summary>
	public enum BattleActionClickResult
	{
		Success,
		InvalidContour,
		InvalidDeploy,
		NotEnoughEnergy,
		Unknown,
		// Other spellings of Success that callers use.
		Ok = Success,
		Acquired = Success
	}
}
