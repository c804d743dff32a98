/*
 * Keeps a hit flag per object: Start clears it and getHit sets it.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public bool isHit;

	public void Start()
	{
		isHit = false;
	}

	public void getHit()
	{
		isHit = true;
	}
}
