// Stand-in for Unity's UnityEngine.AndroidJavaObject: there is no Java VM here, so calls do nothing and return defaults;
// a static call goes to the C# class of the same full name where one stands in for the Java class (stubs/Sdk).
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly Type _standIn;

		public AndroidJavaObject(string className, params object[] args)
		{
			_standIn = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			var method = _standIn == null ? null : _standIn.GetMethod(methodName);
			return method == null ? default(T) : (T)method.Invoke(null, args);
		}

		public T Get<T>(string fieldName)
		{
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public void Set<T>(string fieldName, T value)
		{
		}

		public void Dispose()
		{
		}
	}
}
