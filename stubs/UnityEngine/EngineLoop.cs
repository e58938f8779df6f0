// Stand-in for the Unity engine, which can't be had here: the frame loop that the engine runs, and
// the scene that it runs on.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public double due;
			public float repeatRate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static double time;

		internal static void Schedule (MonoBehaviour target, string methodName, float delay, float repeatRate)
		{
			invokes.Add (new Invocation { target = target, methodName = methodName, due = time + delay, repeatRate = repeatRate });
		}

		// Advances time by one step: Awake, then Start, once for each new behaviour, then
		// FixedUpdate and Update, then the invokes that are due, each at most once a step.
		public static void Step (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			time += deltaTime;
			List<MonoBehaviour> live = behaviours.FindAll (b => b);
			foreach (MonoBehaviour b in live) {
				if (!b.awoken) { b.awoken = true; b.Call ("Awake"); }
			}
			foreach (MonoBehaviour b in live) {
				if (b && !b.started) { b.started = true; b.Call ("Start"); }
			}
			foreach (MonoBehaviour b in live) {
				if (b) { b.Call ("FixedUpdate"); }
			}
			foreach (MonoBehaviour b in live) {
				if (b) { b.Call ("Update"); }
			}
			foreach (Invocation i in invokes.ToArray ()) {
				if (!invokes.Contains (i) || i.due > time + 1e-5) { continue; }
				if (i.repeatRate > 0f) { i.due += i.repeatRate; } else { invokes.Remove (i); }
				i.target.Call (i.methodName);
			}
		}

		// Empties the scene and sets time back to zero.
		public static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			time = 0;
		}
	}
}
