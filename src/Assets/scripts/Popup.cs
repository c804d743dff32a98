/*
 * Makes its object drift upward and fade by fixed steps each frame, destroying it two seconds
 * after Start.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
	private float life = 2;
	private float BirthTime;

	public void Start()
	{
		BirthTime = Time.time;
	}

	public void Update()
	{
		if (Time.time - BirthTime > life) {
			Destroy(gameObject);
		}
		Vector3 position = transform.position;
		position.y += 0.02f;
		transform.position = position;

		Color aColor = renderer.material.color;
		aColor.a -= 0.02f;
		renderer.material.color = aColor;
	}
}
