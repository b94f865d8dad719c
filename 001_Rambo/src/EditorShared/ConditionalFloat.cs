using System;
using UnityEngine;

namespace EditorShared
{
	/// <summary>
	/// A float setting that is switched on or off in the inspector (Condition) together with its Value.
	/// </summary>
	[Serializable]
	public class ConditionalFloat
	{
		[SerializeField]
		private bool _condition;
		[SerializeField]
		private float _value;

		public bool Condition { get { return _condition; } }
		public float Value { get { return _value; } }
	}
}
