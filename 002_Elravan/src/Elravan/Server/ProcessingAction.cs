/*
 * Kinds of server processing; SwitchRequest passes Switch's name to its base request.
 */
namespace Elravan.Server
{
	public enum ProcessingAction
	{
		Batch,
        Init,
        Switch,
	}
}
