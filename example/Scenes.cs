using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds the objects that a scene would hold, runs frames and delivers the
/// trigger messages that the physics engine would send.
/// </summary>
public static class Scenes {

	public static void Run(float seconds){
		for(int i = 0; i < Math.Round(seconds / Time.deltaTime); i++){
			Engine.Frame();
		}
	}

	// Runs frames until the layer has wrapped back to y 0.
	public static void Wrap(GameObject layer){
		for(int i = 0; i < 1000; i++){
			Engine.Frame();
			if(layer.transform.position.y == 0){
				return;
			}
		}
		throw new InvalidOperationException(layer.name + " did not wrap");
	}

	// Whether the object is still in the scene.
	public static bool Alive(GameObject o){
		return o != null && GameObject.FindGameObjectsWithTag(o.tag).Contains(o);
	}

	public static BackgroundScroller ScrollerScene(){
		Engine.Clear();
		BackgroundScroller s = new GameObject("Scroller").AddComponent<BackgroundScroller>();
		s.LayerOne = new GameObject("LayerOne");
		s.LayerTwo = new GameObject("LayerTwo");
		s.ObstacleTop = new GameObject("ObstacleTop");
		s.ObstacleMiddle = new GameObject("ObstacleMiddle");
		s.ObstacleSideA = new GameObject("ObstacleSideA");
		s.ObstacleSideB = new GameObject("ObstacleSideB");
		s.ObstacleBottom = new GameObject("ObstacleBottom");
		s.path = Enumerable.Range(0, 4).Select(i => new GameObject("path" + i)).ToArray();
		s.path2 = Enumerable.Range(0, 4).Select(i => new GameObject("path2-" + i)).ToArray();
		s.coins = new[] { new GameObject("Coin") };
		return s;
	}

	public static SuperPlatformSpawner SpawnerScene(){
		Engine.Clear();
		SuperPlatformSpawner s = new GameObject("Spawner").AddComponent<SuperPlatformSpawner>();
		s.Background = new GameObject("Background");
		s.Background.AddComponent<Rigidbody2D>();
		s.plateformInstance = Platform("Platform", "Untagged");
		s.ObstacleTop = new GameObject("ObstacleTop");
		s.ObstacleSideB = new GameObject("ObstacleSideB");
		s.ObstacleBottom = new GameObject("ObstacleBottom");
		s.coins = new[] { new GameObject("Coin") };
		return s;
	}

	public static GameObject Platform(string name, string tag){
		GameObject p = new GameObject(name);
		p.tag = tag;
		p.AddComponent<Collider2D>();
		return p;
	}

	public static void Enter2D(Component target, GameObject other){
		target.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
	}

	public static Barrier BarrierScene(bool check){
		Engine.Clear();
		GameObject go = new GameObject("Barrier");
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>();
		Barrier b = go.AddComponent<Barrier>();
		b.scrollSpeed = 1;
		b.check = check;
		b.DefaultVisual = new GameObject("DefaultVisual");
		b.SpeedupVisual = new GameObject("SpeedupVisual");
		b.SpeedupVisual.SetActive(false);
		return b;
	}

	// The "mile" counter and the "bg1" layer that the cloud layers read and spawn under.
	public static void CloudScene(string mile){
		Engine.Clear();
		GameObject counter = new GameObject("Mile");
		counter.tag = "mile";
		counter.AddComponent<TextMesh>().text = mile;
		new GameObject("bg1").transform.position = new Vector3(0, 5, 0);
	}

	public static T Cloud<T>(string name) where T : MonoBehaviour, new() {
		GameObject layer = new GameObject(name);
		layer.transform.position = new Vector3(0, 8, 0);
		layer.AddComponent<Renderer>();
		layer.AddComponent<Collider>();
		return layer.AddComponent<T>();
	}

	// A collider with this tag enters the target's trigger; a disabled collider gets no message.
	public static void Enter(Component target, string tag){
		GameObject other = new GameObject(tag + " collider");
		other.tag = tag;
		if(target.collider.enabled){
			target.gameObject.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
		}
	}
}
