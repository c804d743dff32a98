/*
 * Handles the player touching a bottle: a hit within half a unit of the bottle's x breaks it once,
 * adds to the stored score and spawns popup text, while a wider hit only plays a sound and a
 * wobble animation.
 */
using UnityEngine;

public class BottleColider : MonoBehaviour {
	public int myPosition;
	public  bool isBroken;
	public AudioClip BreakSound;
	public AudioClip HitSound;
	public TextMesh scorePop;
	public TextMesh yesPop;
	public TextMesh bravoPop;
	public Transform yesPos;
	public Transform bravoPos;

	// Use this for initialization
	void Start () {
		isBroken = false;
	}
	
	void OnTriggerEnter(Collider other) {
		// isBroken keeps a bottle from scoring twice.
		if (other.gameObject.name == "Player(Clone)" && !isBroken) {
			if (other.transform.position.x >= transform.position.x - 0.5f
				&& other.transform.position.x <= transform.position.x + 0.5f) {
				isBroken = true;
				audio.PlayOneShot (BreakSound);
				other.GetComponent<Player> ().isHit = true;
				Camera.mainCamera.SendMessage ("GotHit", myPosition);
				int increment = PlayerPrefs.GetInt ("IncrementScore", 1);
				// The text is set on the prefab before Instantiate, so the clone shows the
				// increment.
				scorePop.text = increment.ToString ();
				int newscore = PlayerPrefs.GetInt ("Score", 0) + increment;
				Instantiate (scorePop, transform.position, Quaternion.identity);
				PlayerPrefs.SetInt ("Score", newscore);
				// An increment of 1 to 3 spawns the yes popup, and 4 or more spawns the bravo
				// popup.
				if (increment < 4) {
					Instantiate (yesPop, yesPos.position, Quaternion.identity);
				} else {
					Instantiate (bravoPop, bravoPos.position, Quaternion.identity);				
				}
				return;
			}	
			
			// Reached only outside the ±0.5 band, so this test means the player is to the right of
			// the bottle, above its x + 0.5.
			if (other.transform.position.x >= transform.position.x - 0.5f) {
				audio.PlayOneShot (HitSound);
				animation.Play ("LeftAnimate");
			} else {
				audio.PlayOneShot (HitSound);
				animation.Play ("RightAnimate");
			}
		}
	}
}
