/*
 * Fades an object in from fully transparent while sliding it toward negative z, then destroys it
 * two seconds after Start.
 */
using UnityEngine;

public class TimeUP : MonoBehaviour {

	private float life = 2;
	private float BirthTime;

	
	public virtual void Start () {
		BirthTime = Time.time;
		Color color = this.renderer.material.color;
		color.a = 0;
		this.renderer.material.color = color;
	}
	
	public virtual void Update () {
		if (Time.time - BirthTime > life)
			Destroy (this.gameObject);
		Vector3 position = this.transform.position;
		position.z -= 0.05f;
		this.transform.position = position;
		Color color = this.renderer.material.color;
		// The steps are per frame, so full opacity comes after 20 frames whatever the frame rate.
		color.a += 0.05f;
		this.renderer.material.color = color;
	}
}
