/*
 * Keeps a background moving down and replaces each platform piece that reaches this object's
 * trigger with a new clone above it, at y 37.5. A piece tagged Super2 also clears one leftover
 * coin and one leftover obstacle, then may fit its replacement with cloned obstacles and a coin in
 * one of three patterns. A piece tagged NotSuper is replaced with a plain clone. Each new clone
 * takes the same tag, so the cycle repeats when it arrives.
 */
using UnityEngine;

public class SuperPlatformSpawner : MonoBehaviour {

	public GameObject plateformInstance;
	public GameObject Background;

	public GameObject[] coins;

	private float counter;

	public bool StartObs1;
	public bool StartObs2;

	public GameObject ObstacleTop;
	public GameObject ObstacleMiddle;
	public GameObject ObstacleSideA;
	public GameObject ObstacleSideB;
	public GameObject ObstacleBottom;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		

		// Set from the fixed step, so the scroll speed is the same at any frame rate: -10 units per
		// second with the default 0.02 s step.
		Background.rigidbody2D.velocity =  new Vector3 (0, -(Time.fixedDeltaTime * 500), 0); 

	}

	/// <summary>
	/// A tag holds one value, so at most one of the two branches below runs per contact.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{ 

		if (other.tag == "Super2") 
		{
			

			// FindWithTag returns a single object, so each trigger removes one coin and one
			// obstacle from an earlier pattern.
			Destroy (GameObject.FindWithTag("DCoin"));	
			Destroy (GameObject.FindWithTag("ObsTemp"));	

			Destroy (other.gameObject);

			GameObject NewInstance = (GameObject)Instantiate (plateformInstance);
			NewInstance.transform.position = new Vector3 (0, 37.5f, 10);
			// The clone is parented to Background so it moves with the velocity set in Update; the
			// parent setter keeps the world position just given.
			NewInstance.transform.parent = Background.transform;
			// This tag lets the clone trigger the same branch when it reaches this object.
			NewInstance.tag = "Super2";

			// All three clones are made on every trigger; those the chosen pattern leaves unplaced
			// are destroyed below.
			GameObject Obs_1 = (GameObject)Instantiate(ObstacleTop);
			GameObject Obs_2_2 = (GameObject)Instantiate(ObstacleSideB);
			GameObject Obs_3 = (GameObject)Instantiate(ObstacleBottom);



			// This draws 0..9, and 0..5 picks StartObs1, a 60% chance.
			if (Random.Range (0, 10) <= 5) 
			{
				
				StartObs1 = true;
				StartObs2 = false;
			} 
			else 
			{
				
				StartObs2 = true;
				StartObs1 = false;
			}	


			if (StartObs1) 
			{
				
				// Same split as the background patterns: 0..5, 6..15 and 16..24. Every piece is
				// placed at world y 22 and then moves with NewInstance.
				int Pat = Random.Range (0, 25);
				
				if (Pat <= 5) {
					
					
					Obs_1.transform.position = new Vector3 (2.3f, 22f, 0);
					Obs_1.transform.parent = NewInstance.transform;
					// The ObsTemp tag marks clones that a later Super2 trigger can find and
					// destroy.
					Obs_1.tag = "ObsTemp";
					
					GameObject tempcoin = (GameObject)Instantiate (coins [0]);
					tempcoin.transform.parent = NewInstance.transform;
					tempcoin.transform.position = new Vector3 (0, 22, 0);
					tempcoin.tag = "DCoin";

					Obs_2_2.transform.position = new Vector3 (-2.7f, 22, 0);
					Obs_2_2.transform.parent = NewInstance.transform;
					Obs_2_2.tag = "ObsTemp";
					
				} else if (Pat >= 5 && Pat <= 15) {
					
					
					Obs_1.transform.position = new Vector3 (2.3f, 22, 0);
					Obs_1.transform.parent = NewInstance.transform;
					Obs_1.tag = "ObsTemp";
					
					
					Obs_3.transform.position = new Vector3 (0, 22, 0);
					Obs_3.transform.parent = NewInstance.transform;
					Obs_3.tag = "ObsTemp";
					
					GameObject tempcoin = (GameObject)Instantiate (coins [0]);
					tempcoin.transform.parent = NewInstance.transform;
					tempcoin.transform.position = new Vector3 (-2.7f, 22, 0);
					tempcoin.tag = "DCoin";
					
				} else if (Pat >= 15 && Pat <= 25) {
					
					
					Obs_3.transform.position = new Vector3 (0, 22, 0);
					Obs_3.transform.parent = NewInstance.transform;
					Obs_3.tag = "ObsTemp";

					GameObject tempcoin = (GameObject)Instantiate (coins [0]);
					tempcoin.transform.parent = NewInstance.transform;
					tempcoin.transform.position = new Vector3 (2.7f, 22, 0);
					tempcoin.tag = "DCoin";

				
					Obs_2_2.transform.position = new Vector3 (-2.7f, 22, 0);
					Obs_2_2.transform.parent = NewInstance.transform;
					Obs_2_2.tag = "ObsTemp";
					
				}	
				
				
				
			} 

			// A clone that still has no parent was not placed by the chosen pattern. For Pat 0..5,
			// for example, Obs_3 is left over and destroyed here.
			foreach (GameObject Obs in new GameObject[] { Obs_1, Obs_2_2, Obs_3 }) {
				if (Obs.transform.parent == null) {
					Destroy (Obs);
				}
			}

		}		


		if (other.tag == "NotSuper") 
		{
			// A NotSuper piece gets no obstacles or coins.
			Destroy (other.gameObject);

			GameObject NewInstance = (GameObject)Instantiate (plateformInstance);
			NewInstance.transform.position = new Vector3 (0, 37.5f, 10);
			NewInstance.transform.parent = Background.transform;
			NewInstance.tag = "NotSuper";
		}



	}
}
