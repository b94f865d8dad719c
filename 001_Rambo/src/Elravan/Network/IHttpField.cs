namespace Elravan.Network
{
	/// <summary>
	/// One field of a request form: a name and its text value.
	/// </summary>
	public interface IHttpField
	{
		string Name { get; }

		string Value { get; }
	}
}
