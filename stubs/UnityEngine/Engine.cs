// A stand-in for the Unity engine's player loop: frames of 0.02 s, message calls and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public double until;
			public bool done;
		}

		internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static List<Routine> routines = new List<Routine>();
		static double time;

		// Runs one frame: Awake and Start for new behaviours, FixedUpdate and Update, then due coroutines.
		public static void Frame(){
			time += Time.deltaTime;
			List<MonoBehaviour> starting = pending.ToList();
			pending.Clear();
			live.AddRange(starting);
			// Awake waits for the next frame here and runs together with Start; Unity calls Awake
			// inside AddComponent.
			Each(starting, "Awake");
			Each(starting, "Start");
			// FixedUpdate runs exactly once a frame here; Unity's fixed-step loop can run it zero
			// or several times.
			Each(live.ToList(), "FixedUpdate");
			Each(live.ToList(), "Update");
			foreach(Routine r in routines.ToList()){
				if(!r.done && r.until <= time){
					Step(r);
				}
			}
			routines.RemoveAll(r => r.done);
		}

		// Empties the scene, as loading a new one does.
		public static void Clear(){
			GameObject.all.Clear();
			pending.Clear();
			live.Clear();
			routines.Clear();
			time = 0;
		}

		static void Each(List<MonoBehaviour> behaviours, string message){
			foreach(MonoBehaviour b in behaviours){
				if(live.Contains(b)){
					Call(b, message, null);
				}
			}
		}

		internal static void Call(MonoBehaviour b, string message, object value){
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null){
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		internal static void Step(Routine r){
			if(r.steps.MoveNext()){
				WaitForSeconds wait = r.steps.Current as WaitForSeconds;
				r.until = time + (wait == null ? 0 : wait.seconds);
			} else {
				r.done = true;
			}
		}

		internal static void Forget(GameObject go){
			pending.RemoveAll(b => b.gameObject == go);
			live.RemoveAll(b => b.gameObject == go);
			foreach(Routine r in routines.Where(r => r.owner.gameObject == go)){
				r.done = true;
			}
		}
	}
}
