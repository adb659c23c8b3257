/*
 * xUnit tests, one for each job. Each test builds a scene through the example's Scenes builders,
 * each of which calls Engine.Clear. Each then advances time in 0.02 s frames and asserts the
 * positions, tags, counts and timings that the behaviours must produce. Engine state is static,
 * which is why the assembly attribute runs the tests one at a time. Time.deltaTime is not reset by
 * Clear, so any test that changes it has to restore it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is the engine's static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of ../shared/JOBS.md, each on the example's own scenes.</summary>
public class JobTests {

	/// <summary>
	/// Spawned clones keep their placeholder's Untagged tag, because Instantiate copies the tag, so
	/// they are found among Untagged objects by name.
	/// </summary>
	internal static GameObject[] Named(string name){
		return GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == name).ToArray();
	}

	[Fact]
	public void LayerOneFallsAndWrapsWithACoinOnAPath(){
		BackgroundScroller s = Scenes.ScrollerScene();
		s.Bg1Run = true;
		Scenes.Run(1);
		// One second is 50 frames; a y of -10 means the layer falls 10 units a second, checked to
		// two decimal places.
		Assert.Equal(-10, s.LayerOne.transform.position.y, 2);
		for(int wrap = 1; wrap <= 2; wrap++){
			// This is half a unit before the 5000 units the layer covers in its 500 s, about three
			// frames at 10 units a second.
			s.LayerOne.transform.position = new Vector3(0, -4999.5f, 0);
			Scenes.Wrap(s.LayerOne);
			Assert.Equal(new Vector3(0, 0, 0), s.LayerOne.transform.position);
			GameObject[] coins = GameObject.FindGameObjectsWithTag("DCoin");
			// The scene's own "Coin" is Untagged, so the count starts at 0 and each wrap must add
			// exactly one coin.
			Assert.Equal(wrap, coins.Length);
			Assert.Equal("Coin(Clone)", coins.Last().name);
			Assert.Contains(coins.Last().transform.parent.gameObject, s.path);
		}
	}

	[Fact]
	public void StagesStartAndParkTheLayersAndRemoveOneCoinAFrame(){
		BackgroundScroller s = Scenes.ScrollerScene();
		s.Bg1Run = true;
		for(int i = 0; i < 10; i++){
			new GameObject("Coin").tag = "DCoin";
		}
		// This frame runs Awake and Start before any stage is set.
		Engine.Frame();
		s.StageNumber = 2;
		Scenes.Run(0.04f);
		Assert.True(s.Bg2Run);
		Assert.True(s.LayerTwo.transform.position.y < 0);
		// Two frames at stage 2 took 10 coins down to 8, one coin a frame.
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("DCoin").Length);
		s.StageNumber = 4;
		Scenes.Run(0.04f);
		Assert.False(s.Bg1Run);
		Assert.Equal(new Vector3(0, 60, 0), s.LayerOne.transform.position);
		s.StageNumber = 6;
		Engine.Frame();
		Assert.True(s.LayerOne.transform.position.y < 60);
		s.StageNumber = 8;
		Engine.Frame();
		Assert.Equal(0, s.StageNumber);
		Assert.True(s.LayerTwo.transform.position.y > 59);
		Engine.Frame();
		// Six frames ran with a non-zero stage, two each at 2 and 4 and one each at 6 and 8,
		// giving 10 - 6 = 4 coins; the frame after StageNumber went back to 0 must remove none.
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("DCoin").Length);
	}

	[Fact]
	public void PlatformsAreReplacedAboveWithObstaclesAndACoin(){
		SuperPlatformSpawner s = Scenes.SpawnerScene();
		Engine.Frame();
		Assert.Equal(-10, s.Background.rigidbody2D.velocity.y, 3);
		// A frame of 0.01 s must leave the velocity at -10, so the velocity does not depend on
		// frame time. The value is restored because Scenes.Run divides by it.
		Time.deltaTime = 0.01f;
		Engine.Frame();
		Time.deltaTime = 0.02f;
		Assert.Equal(-10, s.Background.rigidbody2D.velocity.y, 3);
		// The loose coin and obstacle must be gone after the first trigger.
		GameObject looseCoin = new GameObject("Coin");
		looseCoin.tag = "DCoin";
		GameObject looseObstacle = new GameObject("Obstacle");
		looseObstacle.tag = "ObsTemp";
		GameObject platform = Scenes.Platform("Platform", "Super2");
		int set1 = 0;
		// Sixty triggers give the random draw room to pick both obstacle sets, which the InRange
		// check after the loop requires.
		for(int i = 0; i < 60; i++){
			GameObject old = platform;
			Scenes.Enter2D(s, old);
			Assert.False(Scenes.Alive(old) || Scenes.Alive(looseCoin) || Scenes.Alive(looseObstacle));
			platform = GameObject.FindGameObjectsWithTag("Super2").Single();
			Assert.Equal("Platform(Clone)", platform.name);
			Assert.Equal(new Vector3(0, 37.5f, 10), platform.transform.position);
			Assert.Same(s.Background.transform, platform.transform.parent);
			GameObject[] carried = GameObject.FindGameObjectsWithTag("ObsTemp").Concat(GameObject.FindGameObjectsWithTag("DCoin")).ToArray();
			Assert.All(carried, o => Assert.Same(platform.transform, o.transform.parent));
			Assert.All(carried, o => Assert.Equal(22, o.transform.position.y));
			// Set 1 brings three carried objects at y 22 on the new platform; set 2 brings none.
			Assert.Equal(s.StartObs1 ? 3 : 0, carried.Length);
			// Every clone must carry one of the tags checked above, so no bare prefab copy is left
			// in the scene.
			Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name.EndsWith("(Clone)"));
			set1 += s.StartObs1 ? 1 : 0;
		}
		Assert.InRange(set1, 1, 59);
		GameObject plain = Scenes.Platform("Plain", "NotSuper");
		Scenes.Enter2D(s, plain);
		Assert.False(Scenes.Alive(plain));
		GameObject bare = GameObject.FindGameObjectsWithTag("NotSuper").Single();
		// A NotSuper trigger gives a bare NotSuper platform at the same spot as a Super2
		// replacement.
		Assert.Equal(new Vector3(0, 37.5f, 10), bare.transform.position);
		Assert.Same(s.Background.transform, bare.transform.parent);
		GameObject other = Scenes.Platform("Other", "Untagged");
		Scenes.Enter2D(s, other);
		// An Untagged collider changes nothing.
		Assert.True(Scenes.Alive(other) && Scenes.Alive(platform) && Scenes.Alive(bare));
		Assert.Single(GameObject.FindGameObjectsWithTag("Super2"));
	}

	[Fact]
	public void BarrierScrollsTurnsOffAndOnAndSpeedsUpAfterAMinute(){
		Barrier b = Scenes.BarrierScene(true);
		Scenes.Run(1);
		Assert.True(b.collider.enabled);
		// A scrollSpeed of 1 moves the offset by 1 in 1 s.
		Assert.Equal(1, b.renderer.material.mainTextureOffset.y, 3);
		b.TurnOff();
		Assert.False(b.collider.enabled);
		Assert.Equal(new Vector2(0.5f, 0.5f), b.renderer.material.mainTextureOffset);
		Assert.Equal(0.002f, b.scrollSpeed);
		b.TurnOn();
		Assert.True(b.collider.enabled);
		Engine.Frame();
		// 0.002 × 0.02 = 0.00004, so TurnOn must have left offset y at 0.
		Assert.Equal(0.00004f, b.renderer.material.mainTextureOffset.y, 6);
		b.scrollSpeed = 1000000;
		Engine.Frame();
		// A step of 1000000 × 0.02 = 20000 comes out as 500, so the offset is held at 500.
		Assert.Equal(500, b.renderer.material.mainTextureOffset.y);
		Assert.True(b.DefaultVisual.activeSelf);
		// Scene time since the start is now about 60.04 s, past the minute at which the visuals
		// swap.
		Scenes.Run(59);
		Assert.False(b.DefaultVisual.activeSelf);
		Assert.True(b.SpeedupVisual.activeSelf);
	}

	[Fact]
	public void CloudScrollerSpawnsCloud2AMinuteAfterCloud1AndGoes(){
		// The reading 149 is just below the limit of 150 at which no spawn happens.
		Scenes.CloudScene("149");
		CloudBackgroundScroller c = Scenes.Cloud<CloudBackgroundScroller>("Clouds");
		c.checker2 = true;
		c.scrollSpeed = 1;
		Scenes.Run(1);
		Assert.True(c.transform.position.y < 8 && c.transform.position.z < 0);
		Assert.Equal(0, c.renderer.material.mainTextureOffset.y);
		// A collider that is not tagged Cloud1 must leave the collider enabled.
		Scenes.Enter(c, "Untagged");
		Assert.True(c.collider.enabled);
		Scenes.Enter(c, "Cloud1");
		Assert.False(c.collider.enabled);
		Vector3 stopped = c.transform.position;
		Scenes.Run(59.9f);
		Assert.Equal(stopped, c.transform.position);
		Assert.True(c.renderer.material.mainTextureOffset.y > 0);
		Assert.Empty(Named("Cloud2(Clone)"));
		// The spawn lands between 59.9 and 60.1 s after the trigger.
		Scenes.Run(0.2f);
		GameObject spawned = Named("Cloud2(Clone)").Single();
		Assert.Equal("bg1", spawned.transform.parent.gameObject.name);
		Assert.Equal(new Vector3(0.00678652f, 15, -2.124306f), spawned.transform.position);
		Scenes.Run(14.8f);
		Assert.True(Scenes.Alive(c.gameObject));
		// The layer goes between 74.9 and 75.1 s after the trigger, about 15 s after the spawn.
		Scenes.Run(0.2f);
		Assert.False(Scenes.Alive(c.gameObject));
	}

	[Fact]
	public void CloudSpawnerSpawnsCloud1OnceAndGoes(){
		Scenes.CloudScene("99");
		CloudBackgroundSpawner c = Scenes.Cloud<CloudBackgroundSpawner>("Clouds");
		c.checker2 = true;
		c.speed = 2;
		Scenes.Run(1);
		// 8 - 6.04 = 1.96, which at speed 2 is 0.98 s of movement in the 1 s run.
		Assert.Equal(6.04, c.transform.position.y, 3);
		Scenes.Enter(c, "Cloud1");
		Assert.False(c.collider.enabled);
		Scenes.Run(60.2f);
		GameObject spawned = Named("Cloud1(Clone)").Single();
		Assert.Equal(new Vector3(0.00678652f, 15, 0), spawned.transform.position);
		Assert.Equal("bg1", spawned.transform.parent.gameObject.name);
		Scenes.Run(15);
		Assert.False(Scenes.Alive(c.gameObject));
		// After another minute there is still one clone, so the spawner spawns only once.
		Scenes.Run(60);
		Assert.Single(Named("Cloud1(Clone)"));
	}

	[Fact]
	public void CloudOscillatorSlidesUpThenSpawnsCloud3AndSlidesDown(){
		Scenes.CloudScene("500");
		CloudBackgroundOscillator c = Scenes.Cloud<CloudBackgroundOscillator>("Clouds");
		c.speed = 1;
		Scenes.Run(9.9f);
		Assert.Equal(8, c.transform.position.y);
		// The oscillator stays at y 8 until somewhere between 9.9 and 11 s.
		Scenes.Run(1.1f);
		Assert.True(c.transform.position.y < 8);
		Scenes.Enter(c, "Cloud1");
		Assert.False(c.collider.enabled);
		float stopped = c.transform.position.y;
		Scenes.Run(9.9f);
		Assert.Equal(stopped, c.transform.position.y);
		Assert.Empty(Named("Cloud3(Clone)"));
		Scenes.Run(0.2f);
		Assert.Equal("bg1", Named("Cloud3(Clone)").Single().transform.parent.gameObject.name);
		// That is 209.8 s after the trigger, and y has reached -2.
		Scenes.Run(199.7f);
		Assert.Equal(-2, c.transform.position.y);
		Assert.True(Scenes.Alive(c.gameObject));
		Scenes.Run(0.4f);
		// The layer is gone by 210.2 s, about 200 s after the spawn.
		Assert.False(Scenes.Alive(c.gameObject));
	}
}
