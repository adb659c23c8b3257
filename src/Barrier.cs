/*
 * Scrolls the material's texture vertically every frame and switches the barrier between a solid
 * on state and a passable off state by toggling its collider. Awake may start a 60-second visual
 * swap, then calls TurnOn.
 */
using UnityEngine;
using System.Collections;

public class Barrier : MonoBehaviour {

	public float scrollSpeed;
	private Material _material;
	public bool on = true;
	private float _offset;
	public bool check;

	public GameObject DefaultVisual,SpeedupVisual;

	void Awake () {
		if (check){
			StartCoroutine("Speedup");
		}
		// TurnOn writes to this material, so it must be fetched first.
		_material = renderer.material;
		TurnOn();
	}

	void Update () {
		float speed = Time.deltaTime * scrollSpeed;
		// Capped at 500; with scrollSpeed 1 it grows 1 a second at any frame rate.
		_offset = Mathf.Min(500f, _offset + speed);
		_material.mainTextureOffset = new Vector2(0f, _offset);
		Debug.Log(speed);
	}

	public void TurnOn(){
		on = true;
		_offset = 0;
		_material.mainTextureOffset = new Vector2(0.5f, 0);
		collider.enabled = true;
	}

	public void TurnOff(){
		on = false;
		_offset = 0.5f;
		// Update keeps scrolling after TurnOff, now from 0.5 at about 0.002 per second.
		scrollSpeed = 0.002f;
		_material.mainTextureOffset = new Vector2(0.5f, 0.5f);
		collider.enabled = false;
	}

	IEnumerator Speedup(){
		// Runs once per Awake. After one minute it hides the default visual and shows the speed-up
		// one.
		yield return new WaitForSeconds(60f);
		DefaultVisual.SetActive(false);
		SpeedupVisual.SetActive(true);
		StopCoroutine("Speedup");
	}
}
