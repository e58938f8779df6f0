// Stand-in for the Unity engine, which can't be had here: the built-in components and Time that
// the instruments use. Nothing is drawn; what would be drawn is kept to be read.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		// The step of the frame loop that runs now.
		public static float deltaTime { get; internal set; }
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 value) { offsets[name] = value; }

		public Vector2 GetTextureOffset (string name)
		{
			offsets.TryGetValue (name, out Vector2 value);
			return value;
		}
	}

	public class Renderer : Component
	{
		public Material material { get; } = new Material ();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Camera : Component
	{
		// The camera on the object tagged MainCamera.
		public static Camera main {
			get {
				GameObject tagged = GameObject.FindGameObjectWithTag ("MainCamera");
				return tagged == null ? null : (Camera)tagged.components.Find (c => c is Camera);
			}
		}
	}
}
