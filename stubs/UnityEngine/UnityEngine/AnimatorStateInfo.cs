// Stand-in for Unity's UnityEngine.AnimatorStateInfo: a state played for one second per loop.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private readonly string _name;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			_name = name;
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; private set; }
		public float length { get { return 1f; } }

		public int nameHash
		{
			get { return Animator.StringToHash(_name); }
		}
	}
}
