/*
 * Three cloud-background behaviours scroll their material's texture vertically in FixedUpdate
 * while checker2 is false, and glide their transform toward a fixed point through coroutines that
 * restart themselves. Touching a trigger tagged Cloud1 stops the glide, resumes scrolling and
 * disables the collider; after a delay CreateAgain launches movepos2. movepos2 spawns one prefab
 * from Resources under the object named bg1, starts Last to destroy this object, and starts a new
 * glide. The scroller and spawner spawn only while the integer in the TextMesh tagged mile is
 * below a limit; the oscillator does no such check.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// With checker set it raises scrollSpeed over time; with checker2 set it starts gliding at once
/// and keeps the texture still.
/// </summary>
public class CloudBackgroundScroller : MonoBehaviour {
	public bool checker;
	public bool checker2;
	public bool checker3;
	public Transform obj;
	public float scrollSpeed;
	bool  create;
	/// <summary>
	/// Only FixedUpdate writes this, from the material's current offset, so the starting 0.5 is
	/// never read.
	/// </summary>
	float offset = 0.5f;

	void  Start (){
		create = true;
		if(checker){
			StartCoroutine("Speedup");
		}
		if(checker2){
			StartCoroutine("movepos");
		}
	}

	void FixedUpdate () {
		if(!checker2){
			
			float amount = Time.fixedDeltaTime*scrollSpeed;
			
			// Adds fixedDeltaTime*scrollSpeed to the current y offset, capped at 500: a 0.02 s
			// step at speed 0.005 adds 0.0001.
			offset = Mathf.Min(500,renderer.material.mainTextureOffset.y+amount);
		
			renderer.material.mainTextureOffset = new Vector2(0,offset);
		}
	}
	IEnumerator Speedup(){
		yield return new WaitForSeconds(1f);
		// Each second adds 0.001 and starts a fresh copy; once the sum passes 0.005, StopCoroutine
		// by name also halts that fresh copy, which ends the ramp.
		scrollSpeed += 0.001f;
		
		StartCoroutine("Speedup");
		
		if(scrollSpeed>0.005f){

			StopCoroutine("Speedup");

		
		}
	}
	IEnumerator movepos(){
		yield return new WaitForSeconds(0.001f);
		// Each pass moves at most 2*deltaTime toward (0,2,-2.124306), then starts a new copy, so
		// the glide lasts until StopCoroutine("movepos").
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,2,-2.124306f), Time.deltaTime * 2f);
		StartCoroutine("movepos");
		
	
	}
	IEnumerator movepos2(){
		yield return new WaitForSeconds(0.001f);
		TextMesh ThisText =  GameObject.FindWithTag("mile").GetComponent<TextMesh>();

		// Int32.Parse throws on non-numeric text, which ends this coroutine before Last and
		// movepos are started.
		if(Int32.Parse(ThisText.text)<150){
			if(create){
			GameObject temObj = (GameObject)Instantiate(Resources.Load("Cloud2"));
			GameObject parent = GameObject.Find("bg1");
			temObj.transform.parent = parent.transform;
			Vector3 vec = parent.transform.position;
			vec.y = vec.y + 10;
			vec.x = 0.00678652f;
			vec.z = -2.124306f;
			temObj.transform.localScale = new Vector2(1,1);
			temObj.transform.position = vec;
			// Clearing create means later CreateAgain rounds spawn no further Cloud2.
			create = false;
			}		
			
		}
		StartCoroutine("Last");
		StartCoroutine("movepos");
		StopCoroutine("movepos2");
	
	}
	IEnumerator Last(){
		yield return new WaitForSeconds(15f);
		Destroy(transform.gameObject);
		
	}
	IEnumerator  CreateAgain(){
		
		yield return new WaitForSeconds(60f);
		StartCoroutine("movepos2");
		checker2 = true;
		// Restarting itself makes movepos2 run every 60 s and keeps checker2 true, until Last
		// destroys the object.
		StartCoroutine("CreateAgain");
	}
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Cloud1"){
			StopCoroutine("movepos");
			StartCoroutine("CreateAgain");
			checker2 = false;
			// With the collider off, a second Cloud1 contact cannot start another CreateAgain
			// chain.
			collider.enabled = false;
		}
	}
}
//------------------------------------------------------------

public class CloudBackgroundSpawner : MonoBehaviour {
	public bool checker;
	public bool checker2;
	public bool checker3;
	float rate;
	public Transform obj;
	public float scrollSpeed;
	/// <summary>
	/// Units per second for the glide toward (0,2,0).
	/// </summary>
	public float speed = 1f;
	bool  create;
	float offset = 0.1f;
	
	void  Start (){
		create = true;
		if(checker2){
			StartCoroutine("movepos");
		}
	}
	
	void FixedUpdate () {
		if(!checker2){
			
			float amount = Time.fixedDeltaTime*scrollSpeed;
			
			// Same per-step scroll as the scroller, but capped at 500000.
			offset = Mathf.Min(500000,renderer.material.mainTextureOffset.y+amount);
			
			renderer.material.mainTextureOffset = new Vector2(0,offset);
		}
	}

	IEnumerator movepos(){
		yield return new WaitForSeconds(0.001f);
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,2,0), Time.deltaTime * speed);
		
		StartCoroutine("movepos");
		
		
	}
	IEnumerator movepos2(){
		yield return new WaitForSeconds(0.1f);
		// create is tested before parsing, so after the first Cloud1 spawn the mile text is no
		// longer read.
		if(create){
			TextMesh ThisText =  GameObject.FindWithTag("mile").GetComponent<TextMesh>();
			
			if(Int32.Parse(ThisText.text)<100){
				GameObject temObj = (GameObject)Instantiate(Resources.Load("Cloud1"));
				GameObject parent = GameObject.Find("bg1");
				temObj.transform.parent = parent.transform;
				Vector3 vec = parent.transform.position;
				vec.y = vec.y + 10;
				vec.x = 0.00678652f;
				vec.z = 0f;
				temObj.transform.localScale = new Vector2(1,1);
				temObj.transform.position = vec;
				create = false;	
			}

		}
		StartCoroutine("Last");
		StartCoroutine("movepos");
		StopCoroutine("movepos2");
	
	}
	IEnumerator Last(){
		yield return new WaitForSeconds(15f);
		Destroy(transform.gameObject);
		
	}
	IEnumerator  CreateAgain(){
		
		yield return new WaitForSeconds(60f);
		
		checker2 = true;

		StartCoroutine("movepos2");
		StartCoroutine("CreateAgain");
		
		
		
	}
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Cloud1"){
			StopCoroutine("movepos");
			StartCoroutine("CreateAgain");
			checker2 = false;
			collider.enabled = false;
		}
	}
}




//----------------------------------------------------
public class CloudBackgroundOscillator : MonoBehaviour {
	public bool checker;
	public bool checker2;
	public bool checker3;
	public float rate;
	public Transform obj;
	public float scrollSpeed;
	public float speed;
	bool  create;
	float offset = 0.1f;
	/// <summary>
	/// Movement waits for Speedup's 10 s delay; scrolling starts at the first FixedUpdate unless
	/// checker2 was set.
	/// </summary>
	void  Start (){
		create = true;
		StartCoroutine("Speedup");
	}
	
	void FixedUpdate () {
		if(!checker2){
			
			float amount = Time.fixedDeltaTime*scrollSpeed;
			
			
			
			offset = Mathf.Min(500,renderer.material.mainTextureOffset.y+amount);
			
			renderer.material.mainTextureOffset = new Vector2(0,offset);
		}
	}
	IEnumerator Speedup(){
		yield return new WaitForSeconds(10f);
		StartCoroutine("movepos");
			
			StopCoroutine("Speedup");
	}
	IEnumerator movepos(){
		yield return new WaitForSeconds(0.00001f);
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,2,0), Time.deltaTime * speed);
		
		StartCoroutine("movepos");
		
		
	}
	/// <summary>
	/// Glides toward (0,-2,0), the opposite direction to movepos; only movepos2 starts it.
	/// </summary>
	IEnumerator movepos3(){
		yield return new WaitForSeconds(0.00001f);
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(0,-2,0), Time.deltaTime * speed);
		
		StartCoroutine("movepos3");
		
		
	}
	IEnumerator movepos2(){
		yield return new WaitForSeconds(0.001f);
		
		// With no mile check, the first round always spawns Cloud3.
		if(create){
				
				GameObject temObj = (GameObject)Instantiate(Resources.Load("Cloud3"));
				GameObject parent = GameObject.Find("bg1");
				temObj.transform.parent = parent.transform;
				Vector3 vec = parent.transform.position;
				vec.y = vec.y + 10;
				vec.x = 0.00678652f;
				vec.z = 0f;
				temObj.transform.localScale = new Vector2(1,1);
				temObj.transform.position = vec;
				create = false;
		}
		StartCoroutine("Last");
		StartCoroutine("movepos3");
		StopCoroutine("movepos2");
		
	}
	IEnumerator Last(){
		// The object survives 200 s after movepos2 first runs.
		yield return new WaitForSeconds(200f);
		Destroy(transform.gameObject);
		
	}
	IEnumerator  CreateAgain(){
		
		yield return new WaitForSeconds(10f);
		StartCoroutine("movepos2");

		checker2 = true;
		
		// This CreateAgain does not restart itself, so movepos2 fires only once, 10 s after the
		// trigger.
		StopCoroutine("CreateAgain");
	}
	void OnTriggerEnter (Collider other) {
		if(other.tag == "Cloud1"){
			StopCoroutine("movepos");
			StartCoroutine("CreateAgain");
			checker2 = false;
			collider.enabled = false;
		}
	}
}
