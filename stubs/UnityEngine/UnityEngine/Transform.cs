// Stand-in for Unity's UnityEngine.Transform: position, rotation, scale and the parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount
		{
			get { return Children.Count; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			// Unity refuses a parent that is this transform or one below it; this stub does no
			// such check.
			if (newParent == _parent)
			{
				return;
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			// Unity sends OnTransformParentChanged after a parent change; this stub sends no such
			// message.
			SetParentRaw(newParent);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				NotifyActiveChanged();
			}
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		/// <summary>Moves this transform under another parent without touching local values or messages.</summary>
		internal void SetParentRaw(Transform newParent)
		{
			if (_parent != null)
			{
				_parent.Children.Remove(this);
			}
			else
			{
				GameObject.SceneRoots.Remove(gameObject);
			}
			_parent = newParent;
			if (_parent != null)
			{
				_parent.Children.Add(this);
				if (!gameObject._inScene && _parent.gameObject._inScene)
				{
					foreach (Transform t in SelfAndDescendants())
					{
						t.gameObject._inScene = true;
					}
				}
			}
			else if (gameObject._inScene)
			{
				GameObject.SceneRoots.Add(gameObject);
			}
		}

		public Transform GetChild(int index)
		{
			return Children[index];
		}

		public int GetSiblingIndex()
		{
			// Scene roots always give 0 here, whereas Unity gives their place among the scene's
			// root objects.
			return _parent == null ? 0 : _parent.Children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// Reordering a scene root does nothing here, unlike Unity, which reorders the scene's
			// root objects.
			if (_parent != null)
			{
				_parent.Children.Remove(this);
				_parent.Children.Insert(Mathf.Clamp(index, 0, _parent.Children.Count), this);
			}
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public void DetachChildren()
		{
			foreach (Transform child in Children.ToArray())
			{
				child.SetParent(null);
			}
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t._parent)
			{
				if (t == parent)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.Children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = _parent == null ? point : _parent.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
		}

		/// <summary>From world space into this transform's space: the inverse of the matrix whose
		/// columns are the world images of the local axes and origin.</summary>
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var localToWorld = new Matrix4x4();
				Vector3 origin = TransformPoint(Vector3.zero);
				Vector3[] columns = { TransformPoint(new Vector3(1, 0, 0)) - origin, TransformPoint(new Vector3(0, 1, 0)) - origin, TransformPoint(new Vector3(0, 0, 1)) - origin, origin };
				for (int c = 0; c < 4; c++)
				{
					localToWorld[0, c] = columns[c].x;
					localToWorld[1, c] = columns[c].y;
					localToWorld[2, c] = columns[c].z;
				}
				localToWorld[3, 3] = 1f;
				return localToWorld.inverse;
			}
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Quaternion delta = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * delta;
			}
			else
			{
				rotation = delta * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public IEnumerator GetEnumerator()
		{
			// Iterates a snapshot, so children added or removed during the loop do not change it;
			// Unity's enumerator reads children by index as it goes.
			return Children.ToArray().GetEnumerator();
		}

		/// <summary>This transform and all below it, depth first.</summary>
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in Children.ToArray())
			{
				foreach (Transform t in child.SelfAndDescendants())
				{
					yield return t;
				}
			}
		}

		/// <summary>Tells every component below that active states may have changed.</summary>
		internal void NotifyActiveChanged()
		{
			foreach (Transform t in SelfAndDescendants())
			{
				foreach (Component c in t.gameObject.Components.ToArray())
				{
					c.RefreshLive();
				}
			}
		}

		internal virtual void CopyLocalFrom(Transform other)
		{
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
		}

		/// <summary>Puts another transform (a RectTransform) in this one's place in the hierarchy.</summary>
		internal Transform ReplaceWith(Transform replacement)
		{
			replacement._gameObject = gameObject;
			replacement.CopyLocalFrom(this);
			replacement._parent = _parent;
			if (_parent != null)
			{
				_parent.Children[_parent.Children.IndexOf(this)] = replacement;
			}
			foreach (Transform child in Children)
			{
				child._parent = replacement;
				replacement.Children.Add(child);
			}
			Children.Clear();
			int index = gameObject.Components.IndexOf(this);
			gameObject.Components[index] = replacement;
			return replacement;
		}
	}
}
