// Part of the Unity stand-in: the host's frame loop (Unity's player loop), which the Player and tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames: Start once, FixedUpdate at its fixed step, Update, Invoke calls, coroutines, LateUpdate, OnGUI, end-of-frame coroutines and then the
	/// pending Destroy calls, with Time advancing by the frame's length.
	/// </summary>
	public static class EngineLoop
	{
		internal class Invocation
		{
			public MonoBehaviour Owner;
			public string MethodName;
			public float Due;
			public float Repeat;
		}

		private class PendingDestroy
		{
			public Object Target;
			public float Due;
		}

		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> Invokes = new List<Invocation>();
		private static readonly List<PendingDestroy> Destroys = new List<PendingDestroy>();
		private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
		private static int? _pendingLevel;
		private static float _fixedTime;

		/// <summary>While true, new GameObjects are assets (prefabs), outside the scene.</summary>
		internal static bool CreatingAsset;
		internal static float LevelLoadTime;

		/// <summary>Set by the host: builds the start scene again when the code calls Application.LoadLevel.</summary>
		public static Action<int> LoadLevel;

		/// <summary>Length of one frame in seconds (before Time.timeScale).</summary>
		public static float FrameLength = 1f / 30f;

		/// <summary>Runs one frame.</summary>
		public static void RunFrame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameLength;
			Time.unscaledTime += FrameLength;
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.smoothDeltaTime = Time.deltaTime;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			MonoBehaviour[] live = Behaviours.Where(b => b._live).ToArray();
			_fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			for (; _fixedTime >= Time.fixedDeltaTime; _fixedTime -= Time.fixedDeltaTime)
			{
				foreach (MonoBehaviour b in live)
				{
					if (b._live && b._started)
					{
						SendMessage(b, "FixedUpdate");
					}
				}
			}
			Time.deltaTime = frameDelta;
			foreach (MonoBehaviour b in live)
			{
				if (!b._started && b._live)
				{
					b._started = true;
					object result = SendMessage(b, "Start");
					if (result is System.Collections.IEnumerator routine)
					{
						b.StartCoroutine(routine);
					}
				}
			}
			foreach (MonoBehaviour b in live)
			{
				if (b._live && b._started)
				{
					SendMessage(b, "Update");
				}
			}
			foreach (Invocation i in Invokes.Where(i => i.Due <= Time.time).ToArray())
			{
				if (i.Repeat > 0f)
				{
					i.Due += i.Repeat;
				}
				else
				{
					Invokes.Remove(i);
				}
				if (i.Owner._live)
				{
					SendMessage(i.Owner, i.MethodName);
				}
			}
			StepCoroutines(false);
			foreach (MonoBehaviour b in live)
			{
				if (b._live && b._started)
				{
					SendMessage(b, "LateUpdate");
				}
			}
			GUILayout.BeginFrame();
			foreach (MonoBehaviour b in live)
			{
				if (b._live && b._started)
				{
					SendMessage(b, "OnGUI");
				}
			}
			StepCoroutines(true);

			foreach (PendingDestroy d in Destroys.Where(d => d.Due <= Time.time).ToArray())
			{
				Destroys.Remove(d);
				d.Target.DestroyNow();
			}
			if (_pendingLevel.HasValue)
			{
				int level = _pendingLevel.Value;
				_pendingLevel = null;
				ReloadLevel(level);
			}
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				RunFrame();
			}
		}

		/// <summary>Moves the mouse (screen pixels, origin at the bottom left).</summary>
		public static void SetMousePosition(Vector3 position)
		{
			Input.mousePosition = position;
		}

		/// <summary>Presses or releases a mouse button; the next frame sees it as pressed or released this frame.</summary>
		public static void SetMouseButton(int button, bool held)
		{
			Input.SetButton(button, held);
		}

		/// <summary>Set once Application.Quit was called: the host stops running frames.</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>Tells the scripts the application was paused or resumed (OnApplicationPause).</summary>
		public static void SetPaused(bool paused)
		{
			SendToLive("OnApplicationPause", paused);
		}

		internal static void Quit()
		{
			SendToLive("OnApplicationQuit", null);
			QuitRequested = true;
		}

		private static void SendToLive(string message, object argument)
		{
			foreach (MonoBehaviour b in Behaviours.Where(b => b._live).ToArray())
			{
				MethodInfo m = FindMessage(b.GetType(), message);
				if (m != null)
				{
					try
					{
						m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException);
					}
				}
			}
		}

		/// <summary>Destroys every scene object, including those kept across loads (for a fresh start in tests).</summary>
		public static void Clear()
		{
			foreach (GameObject root in GameObject.SceneRoots.ToArray())
			{
				root.DestroyNow();
			}
			Destroys.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			_pendingLevel = null;
			QuitRequested = false;
			Input.Reset();
		}

		private static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in Coroutines.ToArray())
			{
				if (c.Ready(endOfFrame))
				{
					try
					{
						c.Step();
					}
					catch (Exception e)
					{
						c.Stop();
						Debug.LogException(e);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object target, float delay)
		{
			Destroys.Add(new PendingDestroy { Target = target, Due = Time.time + delay });
		}

		internal static void ScheduleLevelLoad(int level)
		{
			_pendingLevel = level;
		}

		/// <summary>Destroys the scene's objects (except those kept with DontDestroyOnLoad) and lets the host build the scene again.</summary>
		private static void ReloadLevel(int level)
		{
			foreach (GameObject root in GameObject.SceneRoots.ToArray())
			{
				if (!root._dontDestroyOnLoad)
				{
					root.DestroyNow();
				}
			}
			Application.loadedLevel = level;
			LevelLoadTime = Time.time;
			if (LoadLevel != null)
			{
				LoadLevel(level);
			}
		}

		/// <summary>Finds a script's message method (any visibility, in its class or a base class).</summary>
		internal static MethodInfo FindMessage(Type type, string name)
		{
			if (!Messages.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				Messages[(type, name)] = found;
			}
			return found;
		}

		/// <summary>Calls a message on a script if it has one; an exception is logged, as Unity does.</summary>
		internal static object SendMessage(MonoBehaviour target, string name)
		{
			MethodInfo m = FindMessage(target.GetType(), name);
			if (m == null || m.GetParameters().Length != 0)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
