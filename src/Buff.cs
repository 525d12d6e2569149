/*
 * Moves its object forward along its local z axis at one unit per second, independent of frame
 * rate.
 */
using UnityEngine;

public class Buff : MonoBehaviour {

	void Update () {
        transform.Translate(new Vector3(0,0,Time.deltaTime));
	}
	
	
}
