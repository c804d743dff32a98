/*
 * Removes itself after a random lifetime; on trigger contact it signals the main camera, spawns an
 * explosion effect, plays a sound and destroys whatever touched it.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

	float life;
	float BirthTime;
	public GameObject bombAnimation;
	public AudioClip exploisionSound;

	// Use this for initialization
	void Start () {
		// Integer arguments give whole seconds from 2 to 7, since the upper bound is excluded.
		life = Random.Range (2, 8);
		BirthTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if ((Time.time - BirthTime) > life) {
			Destroy(gameObject);		
		}
	}

	void OnTriggerEnter(Collider other) {
		Camera.mainCamera.SendMessage ("BombHit");
		Instantiate (bombAnimation, transform.position, Quaternion.identity);
		audio.PlayOneShot (exploisionSound);
		// Only the entering object is destroyed; the bomb stays until its lifetime ends.
		Destroy (other.gameObject);
	}
	
}
