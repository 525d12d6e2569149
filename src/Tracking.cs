/*
 * Each frame snaps position, not rotation, to TrackingObj when one is set.
 */
using UnityEngine;

public class Tracking : MonoBehaviour {
	public GameObject TrackingObj;
	void Update () {
		if (TrackingObj != null)
			transform.position = TrackingObj.transform.position;
	}
}
