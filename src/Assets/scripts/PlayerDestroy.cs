/*
 * When an object enters this trigger, tells the main camera whether that object was hit, then
 * destroys it.
 */
using UnityEngine;

public class PlayerDestroy : MonoBehaviour
{
	public void Update()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		// The entering object must have a Player component.
		if (other.GetComponent<Player>().isHit) {
			Camera.mainCamera.SendMessage("ContinueHit");
		} else {
			Camera.mainCamera.SendMessage("MissHit");
		}

		Destroy(other.gameObject);
	}
}
