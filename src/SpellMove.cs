/*
 * Moves the object forward along its local z axis at SpellSpeed units per second.
 */
using UnityEngine;
using System.Linq;

public class SpellMove : MonoBehaviour {
	public float SpellSpeed;

	void Start(){
		// Copies the speed onto the matching networked entry, if there is one.
		var notspell = MainClient.GameObjectCollections.FirstOrDefault (x=>x.Obj == gameObject);
		if (notspell != null)
			notspell.Speed = SpellSpeed;
	}

 void Update () {
		transform.Translate(new Vector3(0,0,SpellSpeed * Time.deltaTime));
	}
}
