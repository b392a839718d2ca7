// Stand-in for the Unity engine: the Transform hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps a tree of transforms, each holding its local position, rotation and scale, and works
	/// out world values by walking up through the parents on each read or write.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Multiplies the scales along the parent chain axis by axis and ignores rotation, so this
		/// stub gives another value than Unity when a parent is rotated and non-uniformly scaled;
		/// Unity's lossyScale takes the rotation into account.
		/// </summary>
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = newParent;
			if (_parent != null) _parent.children.Add(this);
			if (worldPositionStays) {
				position = p;
				rotation = r;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		static float div(float a, float b) { return b == 0f ? a : a / b; }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 r = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? r : _parent.TransformPoint(r);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = _parent == null ? p : _parent.InverseTransformPoint(p);
			q = Quaternion.Inverse(_localRotation) * (q - _localPosition);
			return new Vector3(div(q.x, _localScale.x), div(q.y, _localScale.y), div(q.z, _localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(float x, float y, float z) { Translate(x, y, z, Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) {
			Vector3 v = new Vector3(x, y, z);
			position = position + (relativeTo == Space.World ? v : TransformDirection(v));
		}
		public void Translate(float x, float y, float z, Transform relativeTo) {
			Vector3 v = new Vector3(x, y, z);
			position = position + (relativeTo == null ? v : relativeTo.TransformDirection(v));
		}

		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space relativeTo) {
			Quaternion e = Quaternion.Euler(x, y, z);
			if (relativeTo == Space.Self) _localRotation = _localRotation * e;
			else rotation = e * rotation;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A name or a path of names separated by '/'.
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		internal override Component copy() {
			Transform t = new Transform();
			t._localPosition = _localPosition;
			t._localRotation = _localRotation;
			t._localScale = _localScale;
			return t;
		}

		internal void adopt(Transform child) {
			child._parent = this;
			children.Add(child);
		}

		internal void detach() {
			if (_parent != null) _parent.children.Remove(this);
			_parent = null;
		}
	}
}
