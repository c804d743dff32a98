using UnityEngine;

[System.Serializable]
public class TimeUP : MonoBehaviour {

	private float life = 2;
	private float BirthTime;

	
	public virtual void Start () {
		BirthTime = Time.time;
		{
			Color color = this.renderer.material.color;
			int alpha = 0;
			color.a = alpha;
			this.renderer.material.color = color;
		}
	}
	
	public virtual void Update () {
		if (Time.time - BirthTime > life)
			Destroy (this.gameObject);
		{
			Vector3 position = this.transform.position;
			float newZ = this.transform.position.z - 0.05f;
			position.z = newZ;
			this.transform.position = position;
		}
		float newAlpha = this.renderer.material.color.a + 0.05f;
		Color color = this.renderer.material.color;
		color.a = newAlpha;
		this.renderer.material.color = color;
	}
}
