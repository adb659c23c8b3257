/*
 * Scrolls two background layers downward and, each time a layer wraps back to its start, re-places
 * one shared set of five obstacle objects and spawns a coin beside one of them. Update first
 * reacts to StageNumber by starting or stopping layer movement, moving a layer to y 60 and
 * removing a tagged coin. It then runs the same scroll-and-respawn routine for LayerOne with the
 * path anchors and for LayerTwo with the path2 anchors. Both routines write the same obstacles and
 * the StartObs1/StartObs2 flags, so whichever layer wraps last decides where the obstacles sit.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

	/// <summary>
	/// Holds a layer's position from before this frame's move; it is reused to write the
	/// wrap-around reset.
	/// </summary>
	private Vector3 vec;

	public GameObject LayerOne;
	public GameObject LayerTwo;

	public GameObject ObstacleTop;
	public GameObject ObstacleMiddle;
	public GameObject ObstacleSideA;
	public GameObject ObstacleSideB;
	public GameObject ObstacleBottom;

	/// <summary>
	/// Anchors for obstacles and coins when LayerOne wraps. Indices come from Random.Range(0, 4),
	/// which gives 0..3, so the array needs at least four entries.
	/// </summary>
	public GameObject[] path;
	/// <summary>
	/// Anchors used the same way when LayerTwo wraps, also indexed 0..3.
	/// </summary>
	public GameObject[] path2;

	/// <summary>
	/// Only coins[0] is ever cloned. Each copy is tagged DCoin so the stage handling in Update can
	/// find and destroy it.
	/// </summary>
	public GameObject[] coins;
	public GameObject[] pattern;

	public bool Bg1Run;
	public bool Bg2Run;
	public bool bgChange;

	public bool place_obs1;
	public bool place_obs2;

	public float bgSpeed;

	/// <summary>
	/// Picks the obstacle set for a wrap: set 1 uses ObstacleTop, ObstacleSideB and ObstacleBottom;
	/// set 2 uses ObstacleSideA, ObstacleMiddle and ObstacleBottom. After each roll exactly one of
	/// the two is true.
	/// </summary>
	public bool StartObs1;
	public bool StartObs2;
	
	/// <summary>
	/// Read on every frame in Update. The values 2, 4, 6 and 8 change layer movement, and 8 is set
	/// back to 0 in the same frame.
	/// </summary>
	public int StageNumber;

	// Use this for initialization
	void Start () {

		// Set 1 is the default until the first wrap rolls again.
		StartObs1 = true;
		StartObs2 = false;
	
	}
	
	// Update is called once per frame
	void Update () {


		// These branches run on every frame that the stage holds its value. FindWithTag returns a
		// single object, so one DCoin coin is destroyed per frame while the stage stays at 2, 4 or
		// 6; stage 8 resets to 0 and so acts only once.
		if (StageNumber == 2) 
		{	
			Bg2Run = true;
			Destroy (GameObject.FindWithTag ("DCoin"));		
		}
		else if (StageNumber == 4) 
		{	
			Bg1Run = false;
			// LayerOne is stopped first, so it stays at y 60 until stage 6 sets Bg1Run again and
			// it starts moving down from there.
			LayerOne.transform.position = new Vector3 (0, 60, 0);
			Destroy (GameObject.FindWithTag ("DCoin"));	

		}
		else if (StageNumber == 6) 
		{	
			 Bg1Run = true;
			Destroy (GameObject.FindWithTag ("DCoin"));


		}
		else if (StageNumber == 8)
		{	 
			Bg1Run = true;
			// LayerTwo is moved back to y 60 without clearing Bg2Run. Resetting StageNumber to 0
			// keeps this block from running again on the next frame.
			LayerTwo.transform.position = new Vector3 (0, 60, 0);
			StageNumber = 0;
			Destroy (GameObject.FindWithTag ("DCoin"));
		}

		// Logs the stage once per frame, after any reset from 8 to 0.
		Debug.Log(StageNumber); 

		if (Bg1Run) 
		{		

		
			// vec is read before the move, so the test below sees last frame's y: the layer resets
			// one frame after it first drops below -5000.
			vec = LayerOne.transform.position;


			// The layer moves 10 units per second at any frame rate, so going from y 0 to -5000
			// takes about 500 seconds. The -5500 target lies past the reset line, so the layer
			// never stops before it resets.
			float step = 10 * Time.deltaTime;
			LayerOne.transform.position = Vector3.MoveTowards (LayerOne.transform.position, new Vector3 (0, -5500, 0), step);

			if (vec.y < -5000)  {


				// Only y is reset; x and z keep their values from before the move.
				vec.y = 0;
				LayerOne.transform.position = vec;

				// With int bounds the upper bound is excluded, so this draws 0..9 and takes set 1
				// for 0..5: a 60% chance, and set 2 otherwise.
				if (Random.Range (0, 10) <= 5) {

					StartObs1 = true;
					StartObs2 = false;
				} else {

					StartObs2 = true;
					StartObs1 = false;
				}	
				
				if (StartObs1) {

					// Set 1 parks the set-2 obstacles and ObstacleBottom at (10, 10, 0). Two of
					// the three patterns below place ObstacleBottom again.
					ObstacleSideA.transform.position = new Vector3 (10, 10, 0);	
					ObstacleMiddle.transform.position = new Vector3 (10, 10, 0);
					ObstacleBottom.transform.position = new Vector3 (10, 10, 0);

					// Draws 0..24. The earlier test wins where the ranges overlap at 5 and 15, so
					// the three patterns cover 0..5, 6..15 and 16..24, which is 6, 10 and 9
					// values.
					int Pat = Random.Range (0, 25);

					if (Pat <= 5) {
						
						// The obstacle and its coin share this path index, so both follow the same
						// anchor.
						int r = Random.Range (0, 4);
						
						// Both bounds are ints, so Random.Range excludes 35: y is a whole number
						// from 15 to 34.
						ObstacleTop.transform.position = new Vector3 (2.3f, Random.Range (15, 35), 0);
						// Setting parent keeps the world position just set, and the obstacle then
						// moves with path[r].
						ObstacleTop.transform.parent = path [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						// The coin copies the obstacle's world position with x replaced by 0, so
						// it sits level with ObstacleTop in the middle.
						Vector3 coinpos = ObstacleTop.transform.position;
						coinpos.x = 0;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						int l = Random.Range (0, 4);
						
						ObstacleSideB.transform.position = new Vector3 (-2.7f, Random.Range (15, 35), 0);
						ObstacleSideB.transform.parent = path [l].transform;
						
					} else if (Pat >= 5 && Pat <= 15) {
						
						ObstacleTop.transform.position = new Vector3 (2.3f, Random.Range (15, 35), 0);
						// ObstacleTop gets its own random path index, separate from the one that
						// ObstacleBottom and the coin share.
						ObstacleTop.transform.parent = path [Random.Range (0, 4)].transform;
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						// The coin sits beside ObstacleBottom at x -2, at the same height and on
						// the same path.
						coinpos.x = -2;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
					} else if (Pat >= 15 && Pat <= 25) {
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						// In this pattern the coin goes to x 2, opposite ObstacleSideB at x -2.7.
						coinpos.x = 2f;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						
						ObstacleSideB.transform.position = new Vector3 (-2.7f, Random.Range (15, 35), 0);
						ObstacleSideB.transform.parent = path [Random.Range (0, 4)].transform;
						
					}	
					
					
					
				} else if (StartObs2) {
					
					// Set 2 mirrors set 1. It parks ObstacleTop, ObstacleSideB and ObstacleBottom,
					// places ObstacleSideA at x -2.5 and ObstacleMiddle at x 2.68, and two of its
					// patterns use ObstacleBottom again.
					ObstacleTop.transform.position = new Vector3 (10, 10, 0);
					ObstacleSideB.transform.position = new Vector3 (10, 10, 0);
					ObstacleBottom.transform.position = new Vector3 (10, 10, 0);



					int Pat = Random.Range (0, 25);

					if (Pat <= 5) {

						int r = Random.Range (0, 4);

						ObstacleSideA.transform.position = new Vector3 (-2.5f, Random.Range (15, 35), 0);
						ObstacleSideA.transform.parent = path [r].transform;

						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						Vector3 coinpos = ObstacleSideA.transform.position;
						coinpos.x = 0;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";

						ObstacleMiddle.transform.position = new Vector3 (2.68f, Random.Range (15, 35), 0);
						ObstacleMiddle.transform.parent = path [Random.Range (0, 4)].transform;
						
						} else if (Pat >= 5 && Pat <= 15) {

						ObstacleSideA.transform.position = new Vector3 (-2.5f, Random.Range (15, 35), 0);
						ObstacleSideA.transform.parent = path [Random.Range (0, 4)].transform;

						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path [r].transform;

						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						// Coin offsets in set 2 are the reverse of set 1: x 2 here and -2 in the
						// last pattern.
						coinpos.x = 2;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";

					} else if (Pat >= 15 && Pat <= 25) {

						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path [r].transform;

						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						coinpos.x = -2f;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";

					
						ObstacleMiddle.transform.position = new Vector3 (2.68f, Random.Range (15, 35), 0);
						ObstacleMiddle.transform.parent = path [Random.Range (0, 4)].transform;

					} 

				}  	
			}	
		}
		//****
		//**********BG2 PATH
		//*****
		if (Bg2Run) {		
			
			
			// Same routine as LayerOne with a much shorter run: the target is -56 and the reset
			// comes below -50, so at 10 units per second a cycle takes about 5 seconds. Obstacles
			// and coins go on path2 anchors instead.
			vec = LayerTwo.transform.position;

			float step = 10 * Time.deltaTime;
			LayerTwo.transform.position = Vector3.MoveTowards (LayerTwo.transform.position, new Vector3 (0, -56, 0), step);
			
			if (vec.y < -50) {
				
				vec.y = 0;
				LayerTwo.transform.position = vec;
				
				if (Random.Range (0, 10) <= 5) {
					
					StartObs1 = true;
					StartObs2 = false;
				} else {
					
					StartObs2 = true;
					StartObs1 = false;
				}		
				
				
				if (StartObs1) {
					
					ObstacleSideA.transform.position = new Vector3 (10, 10, 0);	
					ObstacleMiddle.transform.position = new Vector3 (10, 10, 0);
					ObstacleBottom.transform.position = new Vector3 (10, 10, 0);
					
					int Pat = Random.Range (0, 25);
					
					if (Pat <= 5) {
						
						int r = Random.Range (0, 4);
						
						ObstacleTop.transform.position = new Vector3 (2.3f, Random.Range (15, 35), 0);
						// Parenting to a path2 entry takes these shared obstacles off whichever
						// LayerOne path held them.
						ObstacleTop.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleTop.transform.position;
						coinpos.x = 0;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						int l = Random.Range (0, 4);
						
						ObstacleSideB.transform.position = new Vector3 (-2.7f, Random.Range (15, 35), 0);
						ObstacleSideB.transform.parent = path2 [l].transform;
						
					} else if (Pat >= 5 && Pat <= 15) {
						
						ObstacleTop.transform.position = new Vector3 (2.3f, Random.Range (15, 35), 0);
						ObstacleTop.transform.parent = path2 [Random.Range (0, 4)].transform;
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						coinpos.x = -2;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
					} else if (Pat >= 15 && Pat <= 25) {
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						coinpos.x = 2f;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						
						ObstacleSideB.transform.position = new Vector3 (-2.7f, Random.Range (15, 35), 0);
						ObstacleSideB.transform.parent = path2 [Random.Range (0, 4)].transform;
						
					}	
					
					
					
				} else if (StartObs2) {
					
					ObstacleTop.transform.position = new Vector3 (10, 10, 0);
					ObstacleSideB.transform.position = new Vector3 (10, 10, 0);
					ObstacleBottom.transform.position = new Vector3 (10, 10, 0);
					
					
					
					int Pat = Random.Range (0, 25);
					
					if (Pat <= 5) {
						
						int r = Random.Range (0, 4);
						
						ObstacleSideA.transform.position = new Vector3 (-2.5f, Random.Range (15, 35), 0);
						ObstacleSideA.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleSideA.transform.position;
						coinpos.x = 0;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						ObstacleMiddle.transform.position = new Vector3 (2.68f, Random.Range (15, 35), 0);
						ObstacleMiddle.transform.parent = path2 [Random.Range (0, 4)].transform;
						
					} else if (Pat >= 5 && Pat <= 15) {
						
						ObstacleSideA.transform.position = new Vector3 (-2.5f, Random.Range (15, 35), 0);
						ObstacleSideA.transform.parent = path2 [Random.Range (0, 4)].transform;
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						coinpos.x = 2;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
					} else if (Pat >= 15 && Pat <= 25) {
						
						int r = Random.Range (0, 4);
						ObstacleBottom.transform.position = new Vector3 (0, Random.Range (15, 35), 0);
						ObstacleBottom.transform.parent = path2 [r].transform;
						
						GameObject tempcoin = (GameObject)Instantiate (coins [0]);
						tempcoin.transform.parent = path2 [r].transform;
						Vector3 coinpos = ObstacleBottom.transform.position;
						coinpos.x = -2f;
						tempcoin.transform.position = coinpos;
						tempcoin.tag = "DCoin";
						
						ObstacleMiddle.transform.position = new Vector3 (2.68f, Random.Range (15, 35), 0);
						ObstacleMiddle.transform.parent = path2 [Random.Range (0, 4)].transform;
						
					}	
					
				}  	
			}	
		}
			
	}

}
