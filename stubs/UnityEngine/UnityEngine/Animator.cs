// Stand-in for Unity's UnityEngine.Animator: keeps the parameters and the state played; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
		private string _state = "";
		private float _stateStart;

		public float speed { get; set; } = 1f;

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			_state = stateName;
			_stateStart = Time.time;
		}

		public void CrossFade(string stateName, float transitionDuration, int layer = -1)
		{
			Play(stateName, layer);
		}

		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1)
		{
			string name;
			Play(Names.TryGetValue(stateNameHash, out name) ? name : "", layer);
		}

		/// <summary>A stable hash of a state name; the name can be had back from it.</summary>
		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char c in name ?? "")
			{
				hash = hash * 31 + c;
			}
			// Unity's hash cannot be turned back into a name and gives other values; this stub
			// records each name so CrossFade by hash can play it.
			Names[hash] = name;
			return hash;
		}

		public bool GetBool(string name)
		{
			return _parameters.TryGetValue(name, out object v) && v is bool b && b;
		}

		public void SetFloat(string name, float value)
		{
			_parameters[name] = value;
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(_state, (Time.time - _stateStart) * speed);
		}
	}
}
