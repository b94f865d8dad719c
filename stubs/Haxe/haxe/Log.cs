// Stands in for the Haxe standard library: haxe.Log.trace, written to the console.
namespace haxe
{
	public class Log
	{
		public static haxe.lang.Function trace = new haxe._Log.TraceFunction();
	}
}
