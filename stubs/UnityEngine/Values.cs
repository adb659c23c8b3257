// A stand-in for the Unity engine's value types and static helpers.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}

		public override string ToString(){
			return string.Format("({0:0.###}, {1:0.###})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if(distance <= maxDistanceDelta || distance == 0){
				return target;
			}
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
		}

		public override string ToString(){
			return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public static class Mathf {
		public static float Min(float a, float b){
			return a < b ? a : b;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The maximum is excluded, as in Unity's integer Range.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}

	public static class Time {
		// The rendered frame's time: 0.02 s unless the host runs at another frame rate.
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources {
		// The prefabs' art is not in the project: a blank placeholder named after the path, kept out of the scene.
		public static Object Load(string path){
			GameObject prefab = new GameObject(path);
			GameObject.all.Remove(prefab);
			return prefab;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
