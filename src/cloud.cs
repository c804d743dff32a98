/*
 * Scrolls the material's texture sideways by speed every frame, after Update runs.
 */
using UnityEngine;

public class cloud : MonoBehaviour {

	public float speed;

	
	public virtual void Start () {
	}
	
	public virtual void LateUpdate () {
		this.renderer.material.mainTextureOffset = this.renderer.material.mainTextureOffset + new Vector2(speed, 0);
	}
}
