/*
 * Removes itself after a random lifetime and reverses the z velocity of anything entering its
 * trigger, playing a sound.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
	public AudioClip reflectSound;
	private float life;
	private float BirthTime;

	public void Start()
	{
		// Integer Range excludes the maximum, so the lifetime is 4 to 7 seconds.
		life = Random.Range(4, 8);

		BirthTime = Time.time;
	}

	public void Update()
	{
		if (Time.time - BirthTime > life) {
			Destroy(gameObject);
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		float velZ = (other.rigidbody.velocity.z) * (-1);

		Vector3 vel = other.rigidbody.velocity;

		// Only z flips: (1,0,-5) becomes (1,0,5).
		vel.z = velZ;
		other.rigidbody.velocity = vel;
		audio.PlayOneShot(reflectSound);
	}
}
