/*
 * Runs seven demonstrations in turn and prints to standard output what the behaviours did to the
 * objects. Every section starts from a Scenes builder, and each builder calls Engine.Clear, so no
 * object from an earlier section carries over. Time advances only through Engine.Frame, Scenes.Run
 * or Scenes.Wrap, at 0.02 s a frame. Where, Count and Wrap format the state after each step.
 * Clouds runs one shared trigger timeline for the three cloud behaviours.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the project: runs each job of the scripts in its own scene and prints what the
/// behaviours did. The engine's own log (Debug.Log) goes to standard error.
/// </summary>
public static class Program {

	/// <summary>
	/// Alive looks the object up by its current tag in the scene list, so a destroyed object prints
	/// "gone" rather than its last position.
	/// </summary>
	static string Where(GameObject o){
		if(!Scenes.Alive(o)){
			return "gone";
		}
		return o.name + " " + o.tag + " at " + o.transform.position + (o.transform.parent == null ? "" : " under " + o.transform.parent.gameObject.name);
	}

	/// <summary>
	/// Counts only objects in the scene, so the placeholders that Resources.Load takes out of the
	/// list are never counted.
	/// </summary>
	static int Count(string tag){
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	/// <summary>
	/// The scene list keeps creation order, so Last picks the newest coin; it throws if the wrap
	/// left no DCoin at all.
	/// </summary>
	static void Wrap(BackgroundScroller s, GameObject layer, int wrap){
		Scenes.Wrap(layer);
		Console.WriteLine("  {0} wrap {1}: set {2}, {3} coins", layer.name, wrap, s.StartObs1 ? 1 : 2, Count("DCoin"));
		// Objects from both obstacle sets are printed, so the set that was not drawn shows where
		// it was parked.
		foreach(GameObject o in new[] { s.ObstacleTop, s.ObstacleSideB, s.ObstacleBottom, s.ObstacleSideA, s.ObstacleMiddle, GameObject.FindGameObjectsWithTag("DCoin").Last() }){
			Console.WriteLine("    " + Where(o));
		}
	}

	public static void Main(){
		Console.WriteLine("1. Layer scrolling");
		BackgroundScroller s = Scenes.ScrollerScene();
		s.Bg1Run = true;
		// LayerOne falls for 500 s before it wraps: the scene starts it, and restarts it, near the end.
		for(int i = 1; i <= 2; i++){
			// At the 10 units a second that the tests expect, 500 s is 5000 units, so y -4998
			// leaves about 0.2 s, some 10 frames, well inside the 1000 frames Scenes.Wrap allows.
			s.LayerOne.transform.position = new Vector3(0, -4998, 0);
			Wrap(s, s.LayerOne, i);
		}
		// LayerTwo is not moved near its end, so its cycle must finish within Scenes.Wrap's 1000
		// frames (20 s) or the call throws.
		s.Bg2Run = true;
		for(int i = 1; i <= 3; i++){
			Wrap(s, s.LayerTwo, i);
		}

		Console.WriteLine("2. Stage cycle");
		s = Scenes.ScrollerScene();
		s.Bg1Run = true;
		// Four loose coins let the printout show coins being removed as the stages change.
		for(int i = 0; i < 4; i++){
			new GameObject("Coin" + i).tag = "DCoin";
		}
		Scenes.Run(1);
		foreach(int stage in new[] { 2, 4, 6, 8 }){
			s.StageNumber = stage;
			// Only one frame runs for each stage, so the line shows what a single frame does with
			// that StageNumber.
			Engine.Frame();
			Console.WriteLine("  stage {0}: Bg1Run {1}, Bg2Run {2}, LayerOne {3}, LayerTwo {4}, StageNumber now {5}, {6} coins left",
				stage, s.Bg1Run, s.Bg2Run, s.LayerOne.transform.position, s.LayerTwo.transform.position, s.StageNumber, Count("DCoin"));
		}

		Console.WriteLine("3. Platform recycling");
		SuperPlatformSpawner p = Scenes.SpawnerScene();
		// This frame runs Awake and Start, which set the Background velocity printed next.
		Engine.Frame();
		Console.WriteLine("  Background velocity " + p.Background.rigidbody2D.velocity);
		GameObject platform = Scenes.Platform("Platform", "Super2");
		for(int i = 1; i <= 2; i++){
			Scenes.Enter2D(p, platform);
			Console.WriteLine("  Super2 trigger {0}: old platform {1}, set {2}, {3} DCoin, {4} ObsTemp", i, Where(platform), p.StartObs1 ? 1 : 2, Count("DCoin"), Count("ObsTemp"));
			// The old platform has left the scene by now, so the first Super2 object in creation
			// order is its replacement.
			platform = GameObject.FindWithTag("Super2");
			Console.WriteLine("    new " + Where(platform));
			foreach(GameObject o in GameObject.FindGameObjectsWithTag("ObsTemp").Concat(GameObject.FindGameObjectsWithTag("DCoin"))){
				Console.WriteLine("    " + Where(o));
			}
		}
		GameObject plain = Scenes.Platform("Platform", "NotSuper");
		Scenes.Enter2D(p, plain);
		Console.WriteLine("  NotSuper trigger: old platform {0}, new {1}", Where(plain), Where(GameObject.FindWithTag("NotSuper")));
		GameObject other = Scenes.Platform("Other", "Untagged");
		// An Untagged collider is sent as a control case; the counts show whether anything was
		// added or removed.
		Scenes.Enter2D(p, other);
		Console.WriteLine("  Untagged trigger: {0}, still {1} Super2 and {2} NotSuper", Where(other), Count("Super2"), Count("NotSuper"));

		Console.WriteLine("4. Barrier");
		Barrier b = Scenes.BarrierScene(true);
		Engine.Frame();
		Console.WriteLine("  start: on {0}, collider {1}, offset {2}", b.on, b.collider.enabled, b.renderer.material.mainTextureOffset);
		Scenes.Run(1);
		Console.WriteLine("  after 1 s: offset {0}", b.renderer.material.mainTextureOffset);
		b.TurnOff();
		Console.WriteLine("  TurnOff: on {0}, collider {1}, offset {2}, scrollSpeed {3}", b.on, b.collider.enabled, b.renderer.material.mainTextureOffset, b.scrollSpeed);
		Scenes.Run(1);
		Console.WriteLine("  after 1 s: offset {0}", b.renderer.material.mainTextureOffset);
		b.TurnOn();
		Console.WriteLine("  TurnOn: on {0}, collider {1}, offset {2}", b.on, b.collider.enabled, b.renderer.material.mainTextureOffset);
		// The first frame, the two 1 s runs and these 58.5 s add up to 60.52 s of scene time, just
		// past the minute after which the tests expect the visuals to swap.
		Scenes.Run(58.5f);
		Console.WriteLine("  after 60 s: DefaultVisual shown {0}, SpeedupVisual shown {1}", b.DefaultVisual.activeSelf, b.SpeedupVisual.activeSelf);

		Console.WriteLine("5. CloudBackgroundScroller");
		// A mile reading of 120 is below the 150 at which RuleTests expects the scroller to spawn
		// nothing.
		Scenes.CloudScene("120");
		CloudBackgroundScroller ramp = Scenes.Cloud<CloudBackgroundScroller>("Ramp");
		ramp.checker = true;
		CloudBackgroundScroller c = Scenes.Cloud<CloudBackgroundScroller>("Clouds");
		c.checker2 = true;
		Clouds(c, "Cloud2", 60, 15, () => "Ramp scrollSpeed " + ramp.scrollSpeed + ", offset " + ramp.renderer.material.mainTextureOffset);

		Console.WriteLine("6. CloudBackgroundSpawner");
		// A reading of 80 is below the 100 that stops the spawner from spawning.
		Scenes.CloudScene("80");
		CloudBackgroundSpawner spawner = Scenes.Cloud<CloudBackgroundSpawner>("Clouds");
		spawner.checker2 = true;
		spawner.speed = 1;
		Clouds(spawner, "Cloud1", 60, 15, () => "");

		Console.WriteLine("7. CloudBackgroundOscillator");
		Scenes.CloudScene("80");
		CloudBackgroundOscillator osc = Scenes.Cloud<CloudBackgroundOscillator>("Clouds");
		osc.speed = 1;
		// The tests expect the oscillator to hold at y 8 for about 10 s, so this line is printed
		// just before it starts to move.
		Scenes.Run(9);
		Console.WriteLine("  after 9 s: " + Where(osc.gameObject));
		Clouds(osc, "Cloud3", 10, 200, () => "");
	}

	// Runs 3 s, delivers two "Cloud1" triggers 1 s apart, then runs past the spawn and the destruction.
	static void Clouds(MonoBehaviour c, string spawned, float spawnAfter, float lastFor, Func<string> more){
		// The first 3 s let Start and the early frames move the layer before any trigger.
		Scenes.Run(3);
		Console.WriteLine("  3 s later: {0} {1}", Where(c.gameObject), more());
		for(int i = 1; i <= 2; i++){
			// The second trigger finds the collider disabled after the first, and Scenes.Enter
			// then sends nothing.
			Scenes.Enter(c, "Cloud1");
			Console.WriteLine("  Cloud1 trigger {0}: collider {1}, {2}", i, c.collider.enabled, Where(c.gameObject));
			Scenes.Run(1);
		}
		Console.WriteLine("  2 s after the trigger: " + Where(c.gameObject));
		// The two 1 s runs leave 2 s since the first trigger, so this run brings the total to
		// spawnAfter + 1; with 60 that is 61 s, past the expected spawn.
		Scenes.Run(spawnAfter - 1);
		Console.WriteLine("  {0} s after: {1}, spawned {2} {3}", spawnAfter + 1, Where(c.gameObject), Where(GameObject.Find(spawned + "(Clone)")), more());
		// 61 + 14 = 75 s, which is spawnAfter + lastFor, the moment the layer is due to be
		// destroyed; the last 2 s check that it has gone.
		Scenes.Run(lastFor - 1);
		Console.WriteLine("  {0} s after: {1}", spawnAfter + lastFor, Where(c.gameObject));
		Scenes.Run(2);
		Console.WriteLine("  {0} s after: {1}", spawnAfter + lastFor + 2, Where(c.gameObject));
	}
}
