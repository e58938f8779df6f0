// Stand-in for the Unity engine, which can't be had here: objects, game objects, components and
// behaviours, with only the members that src/, the example and the tests call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// False for null and for a destroyed object.
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Destroys at once, not at the end of the frame.
		public static void Destroy (Object obj)
		{
			if (obj) { obj.OnDestroyed (); }
		}

		internal virtual void OnDestroyed ()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			EngineLoop.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour) { EngineLoop.behaviours.Add (behaviour); }
			return component;
		}

		// Finds active objects only.
		public static GameObject Find (string name)
		{
			return EngineLoop.objects.Find (o => o.activeSelf && o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return EngineLoop.objects.Find (o => o.tag == tag);
		}

		internal override void OnDestroyed ()
		{
			base.OnDestroyed ();
			EngineLoop.objects.Remove (this);
			foreach (Transform child in transform.children.ToArray ()) { Destroy (child.gameObject); }
			foreach (Component component in components) { Destroy (component); }
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		// Calls the method on every behaviour of this object and of its children; a method without
		// parameters is called without the value.
		public void BroadcastMessage (string methodName, object value, SendMessageOptions options)
		{
			foreach (Component component in gameObject.components) {
				if (component is MonoBehaviour behaviour && behaviour) { behaviour.Call (methodName, value); }
			}
			foreach (Transform child in transform.children.ToArray ()) { child.BroadcastMessage (methodName, value, options); }
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			EngineLoop.Schedule (this, methodName, time, 0f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			EngineLoop.Schedule (this, methodName, time, repeatRate);
		}

		// Calls a method by name, private ones too, as the engine does; a missing one is skipped.
		internal void Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) { return; }
			object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal override void OnDestroyed ()
		{
			base.OnDestroyed ();
			EngineLoop.invokes.RemoveAll (i => i.target == this);
			Call ("OnDestroy");
		}
	}
}
