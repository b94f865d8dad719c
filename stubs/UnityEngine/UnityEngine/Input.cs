// Stand-in for Unity's UnityEngine.Input: the mouse and touches the host (EngineLoop.SetMouse…) feeds in.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class Input
	{
		private static readonly bool[] Held = new bool[3];
		private static readonly bool[] Pressed = new bool[3];
		private static readonly bool[] Released = new bool[3];
		private static readonly bool[] PressedSinceFrame = new bool[3];
		private static readonly bool[] ReleasedSinceFrame = new bool[3];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector2 mouseScrollDelta { get; internal set; }

		/// <summary>The held left button as the one touch of a touch screen.</summary>
		public static Touch[] touches
		{
			get { return Held[0] || Released[0] ? new[] { new Touch { position = mousePosition, phase = Pressed[0] ? TouchPhase.Began : Released[0] ? TouchPhase.Ended : TouchPhase.Stationary } } : new Touch[0]; }
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static bool GetMouseButton(int button)
		{
			return Held[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return Pressed[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return Released[button];
		}

		internal static void SetButton(int button, bool held)
		{
			if (held && !Held[button])
			{
				PressedSinceFrame[button] = true;
			}
			if (!held && Held[button])
			{
				ReleasedSinceFrame[button] = true;
			}
			Held[button] = held;
		}

		/// <summary>No button held or pressed, the mouse at the corner.</summary>
		internal static void Reset()
		{
			for (int i = 0; i < Held.Length; i++)
			{
				Held[i] = Pressed[i] = Released[i] = PressedSinceFrame[i] = ReleasedSinceFrame[i] = false;
			}
			mousePosition = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
		}

		/// <summary>A button pressed or released since the last frame is down or up for this frame only.</summary>
		internal static void BeginFrame()
		{
			for (int i = 0; i < Held.Length; i++)
			{
				Pressed[i] = PressedSinceFrame[i];
				Released[i] = ReleasedSinceFrame[i];
				PressedSinceFrame[i] = false;
				ReleasedSinceFrame[i] = false;
			}
		}
	}
}
