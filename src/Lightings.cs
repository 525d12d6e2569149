/*
 * Spins the object about its local forward axis at rotSpeed degrees per second.
 */
using UnityEngine;

public class Lightings : MonoBehaviour {
	public float rotSpeed = 2500;
	void Update () {
		transform.Rotate (Vector3.forward, rotSpeed * Time.deltaTime);
	}
}
