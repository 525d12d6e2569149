/*
 * Moves the object back and forth along a short path each frame. The part value picks the local
 * direction: 1 and 4 move along x, 2 and 3 along the x=y diagonal, 5 and 6 along x=-y, each pair
 * in opposite senses; other values leave the object still. Schet tracks how far out the object is,
 * and Rashirenie whether it is heading out or back.
 */
using UnityEngine;

public class CoursePart : MonoBehaviour {
	public int part;
	private float Schet;
	private bool Rashirenie = true;
	private void Update() {
		if (part == 1) {
			// Goes outward at one unit per second per axis until Schet reaches 0.1; at 60 fps that
			// is about 6 frames of roughly 0.0167 each.
			if (Schet < 0.1f && Rashirenie) {
				transform.Translate (new Vector3 (1 * Time.deltaTime, 0,0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (-1 * Time.deltaTime, 0,0));
				Schet -= 1 * Time.deltaTime;
				// Turning outward again at 0.01 rather than exactly 0 means each new cycle starts
				// from a Schet at or a little below 0.01.
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		} else if (part == 2) {
			if (Schet < 0.1f  && Rashirenie) {
				transform.Translate (new Vector3 (1 * Time.deltaTime, 1 * Time.deltaTime,0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (-1 * Time.deltaTime, -1 * Time.deltaTime,0));
				Schet -= 1 * Time.deltaTime;
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		} else if (part == 3) {
			if (Schet < 0.1f && Rashirenie) {
				transform.Translate (new Vector3 (-1 * Time.deltaTime, -1 * Time.deltaTime,0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (1 * Time.deltaTime, 1 * Time.deltaTime,0));
				Schet -= 1 * Time.deltaTime;
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		}else if (part == 5) {
			if (Schet < 0.1f
			    && Rashirenie
			) {
				transform.Translate (new Vector3 (1 * Time.deltaTime, -1 * Time.deltaTime, 0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (-1 * Time.deltaTime, 1 * Time.deltaTime, 0));
				Schet -= 1 * Time.deltaTime;
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		} else if (part == 6) {
			if (Schet < 0.1f
			    && Rashirenie
			) {
				transform.Translate (new Vector3 (-1 * Time.deltaTime, 1 * Time.deltaTime, 0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (1 * Time.deltaTime, -1 * Time.deltaTime, 0));
				Schet -= 1 * Time.deltaTime;
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		}else if (part == 4) {
			if (Schet < 0.1f && Rashirenie) {
				transform.Translate (new Vector3 (-1 * Time.deltaTime, 0, 0));
				Schet += 1 * Time.deltaTime;
			}else {
				Rashirenie = false;
				transform.Translate (new Vector3 (1 * Time.deltaTime, 0, 0));
				Schet -= 1 * Time.deltaTime;
				if (Schet <= 0.01f)
					Rashirenie = true;
			}
		}
	}
}
