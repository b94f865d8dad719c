// Part of the Unity stand-in for UnityEngine.Input: keys, which the host presses with PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Input
	{
		private static readonly Dictionary<KeyCode, int> KeyDownFrame = new Dictionary<KeyCode, int>();

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return KeyDownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		/// <summary>Host: the key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			KeyDownFrame[key] = Time.frameCount + 1;
		}
	}
}
