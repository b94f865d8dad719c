// Stand-in for Unity's UnityEngine.Object: the base of every engine object, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int _nextId;
		private readonly int _instanceId = ++_nextId;
		internal bool _destroyed;

		private string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return _instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && _destroyed;
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a._destroyed;
			bool bNull = ReferenceEquals(b, null) || b._destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			if (obj == null)
			{
				return;
			}
			// allowDestroyingAssets is ignored, unlike Unity, which refuses to destroy assets
			// unless it is true.
			obj.DestroyNow();
		}

		/// <summary>A copy of an asset for Instantiate; assets holding arrays or tables copy them.</summary>
		internal virtual Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>Runs the destruction: GameObjects and components override this.</summary>
		internal virtual void DestroyNow()
		{
			_destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject._dontDestroyOnLoad = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = original.Copy();
				copy._destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = go.CloneHierarchy(null, map);
			clone.name = go.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component c)
				{
					RemapFields(c, map);
				}
			}
			clone.ActivateNewInScene();
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
			if (go != null)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
			}
			return clone;
		}

		/// <summary>
		/// Points the references a cloned component holds into its own hierarchy at the clones. A clone's
		/// events (a button's onClick) are its own and start without the listeners code added to the original.
		/// </summary>
		private static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Object).IsAssignableFrom(f.FieldType))
					{
						var value = f.GetValue(c) as Object;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out Object mapped))
						{
							f.SetValue(c, mapped);
						}
					}
					else if (f.GetValue(c) is UnityEngine.Events.UnityEventBase unityEvent)
					{
						f.SetValue(c, Activator.CreateInstance(unityEvent.GetType(), true));
					}
					else if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						var array = f.GetValue(c) as Array;
						if (array != null)
						{
							var copy = (Array)array.Clone();
							for (int i = 0; i < copy.Length; i++)
							{
								var value = copy.GetValue(i) as Object;
								if (!ReferenceEquals(value, null) && map.TryGetValue(value, out Object mapped))
								{
									copy.SetValue(mapped, i);
								}
							}
							f.SetValue(c, copy);
						}
					}
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.SceneObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component c in go.Components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}
}
