// Stand-in for the Unity engine, which can't be had here: the transform hierarchy, without scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Quaternion localRotation = Quaternion.identity;

		public Vector3 localPosition;

		// Keeps the world position and rotation, as the engine does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) { parentTransform.children.Remove (this); }
				parentTransform = value;
				if (value != null) { value.children.Add (this); }
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.rotation * localPosition + parentTransform.position; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		// Read back in 0..360.
		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Turns forward toward the target, with up kept toward the world's up.
		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			float pitch = MathF.Atan2 (-d.y, MathF.Sqrt (d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler (new Vector3 (pitch, MathF.Atan2 (d.x, d.z), 0f) * (180f / MathF.PI));
		}
	}
}
