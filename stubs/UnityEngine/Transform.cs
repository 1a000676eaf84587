// Stand-in for the Unity engine (a plain one, not the engine): the transform.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position and rotation of a game object, relative to its parent; no scale.</summary>
	public class Transform : Component
	{
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() => localRotation = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }

		public Vector3 position
		{
			get { return par == null ? localPosition : par.position + par.rotation * localPosition; }
			set { localPosition = par == null ? value : par.rotation.Inverse() * (value - par.position); }
		}

		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : par.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent { get { return par; } set { SetParent(value); } }

		public void SetParent(Transform parent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			par?.children.Remove(this);
			par = parent;
			parent?.children.Add(this);
			position = p;
			rotation = r;
		}

		public Transform GetChild(int index) => children[index];

		/// <summary>The child of that name; "a/b" walks down.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(d);
		}
	}
}
