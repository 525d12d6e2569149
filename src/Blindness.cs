/*
 * Covers the whole screen with the Blindnes texture on every client except the one owning this
 * object, found once in Start by matching MainClient.GameObjectCollections by connection id.
 */
using UnityEngine;
using System;
public class Blindness : MonoBehaviour {
	private bool isMine = false;
	public Texture2D Blindnes;
	// Use this for initialization
	void Start () {
		try{
			foreach (NetworkGameObject ngo in MainClient.GameObjectCollections) {
				if (ngo.Obj == gameObject) {
					if (ngo.ConnectionId == MainClient.RSMyConnectionId) {
						isMine = true;
					}
					break;
				}
			}
		}catch(Exception ex){
			// If the lookup throws, isMine stays false and the overlay is drawn.
			Debug.Log (ex);
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage() { message = ex.ToString() });
		}
	}

	private void OnGUI() {
		if (!isMine)
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Blindnes);
	}
}
