// A stand-in for the Unity engine: objects, components and the scene they live in.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// This copies only the object's own components, shallowly, and leaves its children behind;
		/// Unity's Instantiate copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original){
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components){
				if(!(c is Transform)){
					Component clone = (Component)c.MemberwiseClone();
					clone.gameObject = copy;
					copy.Add(clone);
				}
			}
			return copy;
		}

		/// <summary>
		/// Here the object and its children leave the scene at once; Unity destroys them at the end
		/// of the current frame.
		/// </summary>
		public static void Destroy(Object obj){
			GameObject go = obj as GameObject;
			if(go == null || !GameObject.all.Remove(go)){
				return;
			}
			foreach(GameObject child in GameObject.all.Where(o => o.transform.parent == go.transform).ToList()){
				Destroy(child);
			}
			Engine.Forget(go);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		/// <summary>
		/// Only the flag changes here; in Unity an inactive object's behaviours stop receiving
		/// Update and Find skips the object.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			Add(c);
			return c;
		}

		internal void Add(Component c){
			components.Add(c);
			if(c is MonoBehaviour){
				Engine.pending.Add((MonoBehaviour)c);
			}
		}

		public void SendMessage(string methodName, object value){
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()){
				Engine.Call(b, methodName, value);
			}
		}

		public static GameObject Find(string name){
			return all.FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag){
			return all.FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return all.Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName){
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.Routine r = new Engine.Routine { owner = this, name = methodName, steps = (System.Collections.IEnumerator)m.Invoke(this, null) };
			Engine.routines.Add(r);
			Engine.Step(r);
		}

		public void StopCoroutine(string methodName){
			foreach(Engine.Routine r in Engine.routines){
				if(r.owner == this && r.name == methodName){
					r.done = true;
				}
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Collider : Behaviour {
	}

	public class Collider2D : Behaviour {
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class TextMesh : Component {
		public string text;
	}
}
