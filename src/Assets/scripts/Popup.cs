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
		float y = transform.position.y + 0.02f;
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;

		float a = renderer.material.color.a - 0.02f;
		Color aColor = renderer.material.color;
		aColor.a = a;
		renderer.material.color = aColor;
	}
}
