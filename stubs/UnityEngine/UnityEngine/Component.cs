// Stand-in for Unity's UnityEngine.Component: a part attached to a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Component lookups and destruction go through the owning GameObject's component list, and a
	/// clone's copy is made by reflection and memberwise cloning rather than by Unity's serializer.
	/// </summary>
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
			set { _gameObject.tag = value; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public bool CompareTag(string value)
		{
			return _gameObject.CompareTag(value);
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return _gameObject.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return _gameObject.GetComponents(type);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type)
		{
			return _gameObject.GetComponentInChildren(type);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			_gameObject.GetComponentsInChildren(includeInactive, result);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return _gameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return _gameObject.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			return _gameObject.GetComponentsInParent<T>(includeInactive);
		}

		/// <summary>
		/// A copy of this component for a cloned GameObject. Script classes are constructed anew (their field
		/// initializers run) and get the values of their serialized fields, as Unity's copy does; the engine's own
		/// classes keep all their state.
		/// </summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component copy;
			// A script class with no parameterless constructor also gets the memberwise copy, so
			// its private unserialized fields carry over, whereas Unity copies only a script's
			// serialized fields.
			if (GetType().Assembly == typeof(Component).Assembly || GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
			{
				copy = (Component)MemberwiseClone();
			}
			else
			{
				copy = (Component)Activator.CreateInstance(GetType(), true);
				CopyFields(this, copy, GetType(), 0);
			}
			copy._gameObject = owner;
			return copy;
		}

		/// <summary>Copies the fields Unity would: all of the engine's own, and a script's public or [SerializeField] ones.</summary>
		private static void CopyFields(object from, object to, Type type, int depth)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineType)
					{
						f.SetValue(to, f.GetValue(from));
					}
					else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						object value;
						if (CopyValue(f.GetValue(from), f.FieldType, depth, out value))
						{
							f.SetValue(to, value);
						}
					}
				}
			}
		}

		/// <summary>A serialized value's copy: arrays, lists and [Serializable] classes are copied, engine objects are shared.</summary>
		private static bool CopyValue(object value, Type type, int depth, out object copy)
		{
			copy = value;
			if (value == null || value is Object || value is string || type.IsValueType || value.GetType().IsValueType)
			{
				return true;
			}
			if (depth > 7)
			{
				return false;
			}
			if (value is Array array)
			{
				Array arrayCopy = (Array)array.Clone();
				for (int i = 0; i < arrayCopy.Length; i++)
				{
					object element;
					CopyValue(array.GetValue(i), type.GetElementType(), depth + 1, out element);
					arrayCopy.SetValue(element, i);
				}
				copy = arrayCopy;
				return true;
			}
			Type valueType = value.GetType();
			if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(valueType);
				foreach (object item in (IList)value)
				{
					object element;
					CopyValue(item, valueType.GetGenericArguments()[0], depth + 1, out element);
					list.Add(element);
				}
				copy = list;
				return true;
			}
			if (valueType.IsDefined(typeof(SerializableAttribute), false) && valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				copy = Activator.CreateInstance(valueType, true);
				CopyFields(value, copy, valueType, depth + 1);
				return true;
			}
			return false;
		}

		/// <summary>Called when the object first becomes active in the scene.</summary>
		internal virtual void Awaken()
		{
		}

		/// <summary>Called when the owner's active state or this component's enabled state may have changed.</summary>
		internal virtual void RefreshLive()
		{
		}

		/// <summary>Called when the component or its object is destroyed.</summary>
		internal virtual void Teardown(bool wasActive)
		{
			_destroyed = true;
		}

		internal override void DestroyNow()
		{
			// Destroying a Transform is skipped here without any message; Unity also refuses to
			// destroy one, but logs an error.
			if (_destroyed || this is Transform)
			{
				return;
			}
			Teardown(_gameObject.activeInHierarchy);
			_gameObject.Components.Remove(this);
		}
	}
}
