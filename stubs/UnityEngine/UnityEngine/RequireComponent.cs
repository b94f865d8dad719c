// Stand-in for Unity's UnityEngine.RequireComponent attribute: AddComponent adds the required types first.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;
		public System.Type m_Type1;
		public System.Type m_Type2;

		public RequireComponent(System.Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(System.Type requiredComponent, System.Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(System.Type requiredComponent, System.Type requiredComponent2, System.Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}
}
