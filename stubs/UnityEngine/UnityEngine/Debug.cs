// Stand-in for Unity's UnityEngine.Debug: writes to the console and hands each message to the log callbacks.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild
		{
			// This is always true here, unlike a Unity non-development player build, where it is
			// false.
			get { return true; }
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message);
		}

		/// <summary>
		/// The context argument is ignored by every overload.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, message);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception);
		}

		private static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string stackTrace = message is Exception e ? e.StackTrace ?? "" : Environment.StackTrace;
			if (type == LogType.Log)
			{
				Console.Out.WriteLine(text);
			}
			else
			{
				Console.Error.WriteLine(type + ": " + text);
			}
			if (message is Exception ex)
			{
				text = ex.GetType().Name + ": " + ex.Message;
			}
			Application.DispatchLog(text, stackTrace, type);
		}
	}
}
