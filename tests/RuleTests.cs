/*
 * Checks the rules behind the jobs over many repetitions: where obstacles and coins go on every
 * layer wrap, how the cloud speed ramp ends, and that a mile reading at the limit spawns nothing.
 * The same static scene and one-at-a-time runs as JobTests apply here, and these tests reuse
 * JobTests.Named.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests {

	[Fact]
	public void EveryWrapPlacesTheDrawnSetOnPathsParksTheOtherAndPutsTheCoinInAFreeLane(){
		BackgroundScroller s = Scenes.ScrollerScene();
		s.Bg1Run = true;
		Wraps(s, s.LayerOne, s.path, -4999.5f);
		s.Bg1Run = false;
		// Bg1Run is turned off so that only LayerTwo moves while its wraps are driven.
		s.Bg2Run = true;
		Wraps(s, s.LayerTwo, s.path2, -49.5f);
	}

	/// <summary>
	/// Every wrap first moves all six obstacle slots to a sentinel position, so only the objects
	/// the wrap moves differ from it afterwards. ObstacleBottom is in both sets, so Except leaves
	/// the two objects found only in the set that was not drawn, and those must be parked at (10,
	/// 10, 0). The drawn set must place exactly two objects on path objects, with y from 15 to 34.
	/// The newest coin must share a parent and a y value with one of them, and lie more than 1 unit
	/// in x from any placed object at its y.
	/// </summary>
	static void Wraps(BackgroundScroller s, GameObject layer, GameObject[] path, float nearEnd){
		GameObject[] set1 = { s.ObstacleTop, s.ObstacleSideB, s.ObstacleBottom };
		GameObject[] set2 = { s.ObstacleSideA, s.ObstacleMiddle, s.ObstacleBottom };
		Vector3 away = new Vector3(99, 99, 99), parked = new Vector3(10, 10, 0);
		int firstSet = 0, coinsBefore = GameObject.FindGameObjectsWithTag("DCoin").Length;
		for(int wrap = 1; wrap <= 40; wrap++){
			foreach(GameObject o in set1.Concat(set2)){
				o.transform.position = away;
			}
			layer.transform.position = new Vector3(0, nearEnd, 0);
			Scenes.Wrap(layer);
			firstSet += s.StartObs1 ? 1 : 0;
			GameObject[] other = s.StartObs1 ? set2.Except(set1).ToArray() : set1.Except(set2).ToArray();
			Assert.All(other, o => Assert.Equal(parked, o.transform.position));
			GameObject[] placed = (s.StartObs1 ? set1 : set2).Where(o => !o.transform.position.Equals(away) && !o.transform.position.Equals(parked)).ToArray();
			Assert.Equal(2, placed.Length);
			Assert.All(placed, o => Assert.Contains(o.transform.parent.gameObject, path));
			Assert.All(placed, o => Assert.InRange(o.transform.position.y, 15, 34));
			GameObject[] coins = GameObject.FindGameObjectsWithTag("DCoin");
			Assert.Equal(coinsBefore + wrap, coins.Length);
			Transform coin = coins.Last().transform;
			Assert.Contains(placed, o => o.transform.parent == coin.parent && o.transform.position.y == coin.position.y);
			Assert.All(placed, o => Assert.True(o.transform.position.y != coin.position.y || Math.Abs(o.transform.position.x - coin.position.x) > 1));
		}
		// Both sets must be drawn at least once in 40 wraps.
		Assert.InRange(firstSet, 1, 39);
	}

	[Fact]
	public void SpeedRampRisesEachSecondAndStopsOncePast0005(){
		Scenes.CloudScene("0");
		CloudBackgroundScroller c = Scenes.Cloud<CloudBackgroundScroller>("Ramp");
		c.checker = true;
		Scenes.Run(2.5f);
		// After 2.5 s the speed is 0.002.
		Assert.Equal(0.002f, c.scrollSpeed, 5);
		Scenes.Run(20);
		// It ends between 0.005 and 0.0051 and does not rise further.
		Assert.InRange(c.scrollSpeed, 0.005f, 0.0051f);
	}

	// Last still destroys the layer 15 s later, and its coroutines stop with it: a reading that
	// falls below the limit afterwards spawns nothing either.
	[Fact]
	public void AMileReadingAtTheLimitSpawnsNothingAndTheLayerGoesWithItsCoroutines(){
		// The readings 150 and 100 sit exactly at the limits for the scroller and the spawner.
		Scenes.CloudScene("150");
		NoSpawn(Scenes.Cloud<CloudBackgroundScroller>("Clouds"), "Cloud2(Clone)");
		Scenes.CloudScene("100");
		NoSpawn(Scenes.Cloud<CloudBackgroundSpawner>("Clouds"), "Cloud1(Clone)");
	}

	static void NoSpawn(MonoBehaviour c, string spawned){
		Engine.Frame();
		Scenes.Enter(c, "Cloud1");
		// 70 s is past the 60 s spawn time.
		Scenes.Run(70);
		Assert.Empty(JobTests.Named(spawned));
		Scenes.Run(10);
		// By 80 s the layer has been destroyed 75 s after the trigger.
		Assert.Null(GameObject.Find("Clouds"));
		GameObject.FindWithTag("mile").GetComponent<TextMesh>().text = "1";
		Scenes.Run(60);
		Assert.Empty(JobTests.Named(spawned));
	}
}
