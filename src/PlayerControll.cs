/*
 * Handles the local player's mouse input and HUD. Once the TimerOfStart countdown ends, a
 * left-button release sends a ground point to the server as a move target, finishes a pending
 * directed spell, or, inside the side spell bars, picks a spell from Player.PlayerSpellBook.
 * NewSpellCast links these steps: PickSpell sets it, OnGUI highlights it and RouteSpell clears it.
 * PlayerObject and PalyerCamera are static and must be assigned before OnEnable runs.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;

public class PlayerControll : MonoBehaviour {
	public static GameObject PlayerObject;
	public static Camera PalyerCamera;
	private Vector3 StartForvard;
	public float startRot;
	private RaycastHit hit;
	public float TimerOfStart  = 3;
	private float sW,sH;
	private Rect SpellBarR,SpellBarL;
	public Texture2D HPTexture, MPTexture,SpellError,SpellOk;
	public static SpellCell NewSpellCast;
	public GameObject GameLair;
	public LayerMask PlayerMask;
	public LayerMask SpellMask;
	public LayerMask TempMask;
	public static bool IsLife = true;
	public Texture2D tex1,tex2,tex3;
	private GUIStyle LabelNuber = new GUIStyle();

	public Texture2D BuffText;
	public float TimerOfWriteBuff;
	public Rect BuffTextRect;

	public Texture2D StunText;
	public static float StunTimmer = 0;
	public Texture2D CourseText;

	public Texture2D  HealText;
	public Texture2D  MeanText;
	public Texture2D  CooldownText;



	/// <summary>
	/// Reads PlayerObject, so enabling this before it is assigned throws. Screen size is cached
	/// once, so the HUD rectangles do not follow later resolution changes.
	/// </summary>
	void OnEnable(){
		StartForvard = PlayerObject.transform.forward;
		transform.rotation = PlayerObject.transform.rotation;
		transform.Rotate (Vector3.right,startRot);
		transform.position = new Vector3 (0, 2.6f, PlayerObject.transform.position.z * 1.7f);
		sW = Screen.width;
		sH = Screen.height;
		SpellBarL = new Rect (0, 0, sW*0.1f, sH);
		SpellBarR = new Rect(sW * 0.9f,0,sW*0.1f,sH);
		BuffTextRect = new Rect (0.4f * sW, 0.84f*sH, sW*0.2f, 0.15f*sH);

		// If the downward ray hits nothing on TempMask, GameLair keeps its Inspector value.
		Ray MayRay = new Ray (PlayerObject.transform.position, -PlayerObject.transform.up);
		if (Physics.Raycast (MayRay, out hit, Mathf.Infinity, TempMask)){
			GameLair = hit.collider.gameObject;
			GameLair.layer = 8;
		}
		
		LabelNuber.alignment = TextAnchor.MiddleCenter;
		LabelNuber.fontSize =(int)(40);
		LabelNuber.normal.textColor =Color.red;
	}

	private void Update () {
		try{
			if (IsLife) {

				if (TimerOfWriteBuff > 0)TimerOfWriteBuff -= 1 * Time.deltaTime;


				if (TimerOfStart <= 0) {
		
					if (Player.IsStun) {
						StunTimmer += Time.deltaTime;
						if (StunTimmer > 2) {
							Player.IsStun = false;
							StunTimmer = 0;
						}
					} else if (Input.GetMouseButtonUp (0)){
						// Mouse position is bottom-left based here; the bars are full height, so
						// the y flip does not affect these tests.
						if (!SpellBarR.Contains(Input.mousePosition) && !SpellBarL.Contains(Input.mousePosition)){
							if (NewSpellCast == null) {
								Ray shot = PalyerCamera.ScreenPointToRay (Input.mousePosition);
								if (Physics.Raycast (shot, out hit, Mathf.Infinity, PlayerMask)){
									Vector3 LocalPosition = new Vector3 (hit.point.x, PlayerObject.transform.position.y, hit.point.z);
									MainClient.ClientRS.Send(MessageType.SendPosition, new mPosition(){id = 0, pos = LocalPosition});
								}
							} else {
								RouteSpell (NewSpellCast);
							}
						} else 	foreach (SpellCell item in Player.PlayerSpellBook) {
							if (item.Spell != null){
								// SpellRect is in GUI coordinates with y from the top, hence the
								// flip; the first matching slot wins.
								if (item.SpellRect.Contains(RevertMousePos(Input.mousePosition))){
									PickSpell (item);
									break;
								}
							}
						}
					}
				} else {
					TimerOfStart -= 1*Time.deltaTime;
				}
				// Таймер
				foreach (SpellCell spellcell in Player.PlayerSpellBook) {
					if (spellcell.Spell != null)
					if (spellcell.Spell.CurrentCooldown < spellcell.Spell.Cooldown){
						spellcell.Spell.CurrentCooldown += 1*Time.deltaTime;
					}
				}
			}
		}catch(Exception ex){
			Debug.Log (ex);
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage() { message = ex.Message });
		}
	}

	private void OnGUI() {
		try{
			if (IsLife) {
				if (TimerOfStart <= 0) {
					// Bar width follows the stat ratio: with sW 1000 and HP 50 of 100, 1000 * 0.18
					// * 50 / 100 gives 90 pixels.
					float HPlineLong = sW * 0.18f * Player.HP / Player.MaxHP;
					float MPlineLong = sW * 0.18f * Player.MP / Player.MaxMP;
					GUI.Box (new Rect (sW * 0.11f, sH * 0.02f, sW * 0.2f, sH * 0.092f), string.Empty);
					GUI.DrawTexture (new Rect (sW * 0.12f, sH * 0.03f, HPlineLong, sH * 0.03f), HPTexture);
					GUI.DrawTexture (new Rect (sW * 0.12f, sH * 0.07f, MPlineLong, sH * 0.03f), MPTexture);
					GUI.Box (SpellBarR, string.Empty);
					GUI.Box (SpellBarL, string.Empty);
					foreach (SpellCell spell in Player.PlayerSpellBook) {
						if (spell.IsHaveSpell){
						GUI.DrawTexture (spell.SpellRect, spell.Spell.SpellTx);
						if (spell.Spell.CurrentCooldown < spell.Spell.Cooldown){
							Rect RectForCD = spell.SpellRect;
							// The shading shrinks from full height towards 10 pixels as the
							// cooldown runs: a 100-pixel cell with Cooldown 4 and CurrentCooldown
							// 2 keeps 100 - 2 * 90 / 4 = 55.
							GUI.Box (new Rect (RectForCD.xMin, 
				                                  RectForCD.yMin, 
				                                  RectForCD.width, 
				                                  RectForCD.height - 
				                                  spell.Spell.CurrentCooldown *	(RectForCD.height - 10) / spell.Spell.Cooldown),"");
							// Shows remaining time plus one, truncated: 4 - 2.5 + 1 = 2.5 displays
							// 2.
							GUI.Label (spell.SpellRect, ((int)(spell.Spell.Cooldown - spell.Spell.CurrentCooldown + 1)).ToString (), LabelNuber);
						}
						if (spell.Spell.ManaCost > Player.MP){
							GUI.DrawTexture (spell.SpellRect, SpellError);
						}
						if (spell == NewSpellCast){
							GUI.DrawTexture (spell.SpellRect, SpellOk);
						}
						}
					}
					if (TimerOfWriteBuff > 0){
						GUI.DrawTexture (BuffTextRect,BuffText);
					}
				} else {
					// With the default TimerOfStart of 3, tex3, tex2 and tex1 each show for one
					// second.
					if (TimerOfStart > 2){
						GUI.DrawTexture (new Rect (0.45f*sW, 0.4f*sH, 0.1f*sW, 0.2f*sH),tex3);
					} else if (TimerOfStart > 1){
						GUI.DrawTexture (new Rect (0.45f*sW, 0.4f*sH, 0.1f*sW, 0.2f*sH),tex2);
					} else if (TimerOfStart > 0){
						GUI.DrawTexture (new Rect (0.45f*sW, 0.4f*sH, 0.1f*sW, 0.2f*sH),tex1);
					}
				}
			}
		}catch(Exception ex){
			Debug.Log (ex);
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage() { message = ex.ToString() });
		}
	}

	//выбрать заклинание из книги
	private void PickSpell(SpellCell item){
		// Picking the pending spell again cancels it; one lacking mana or still cooling down is
		// ignored. Non-directed spells are requested at once with a zero position, directed ones
		// wait for a world click handled by RouteSpell.
		if (NewSpellCast == item){
			NewSpellCast = null;
		} else {
			if (Player.MP >= item.Spell.ManaCost && item.Spell.CurrentCooldown >= item.Spell.Cooldown) {
				//Статичное
				if (!item.Spell.IsDirected) {
					item.Spell.CurrentCooldown = 0;
					MainClient.ClientRS.Send (MessageType.CreateObjRequest, new mCreateObjRequest () {
						id = item.Id, 
						pos = new Vector3 (), 
						isDirected = false
					});
					NewSpellCast = null;
				} else {
						NewSpellCast = item;
				}
			}
		}
			
	}
	/* 							Динамичное 						*/
	private void RouteSpell(SpellCell currentSpell){
		Ray shot = PalyerCamera.ScreenPointToRay (Input.mousePosition);
		LayerMask LemMask = SpellMask;
		if (currentSpell.Spell.Id == 9)
			LemMask = PlayerMask;

		// On a miss the spell stays pending for another click. On a hit, mana and cooldown are
		// checked again, as they may have changed since picking; if they fail, the spell is
		// dropped without a request.
		if (Physics.Raycast (shot, out hit, Mathf.Infinity,LemMask)){
			if (Player.MP >= currentSpell.Spell.ManaCost && currentSpell.Spell.CurrentCooldown >= currentSpell.Spell.Cooldown){
				currentSpell.Spell.CurrentCooldown = 0;
				Vector3 localPost = new Vector3(hit.point.x,PlayerObject.transform.position.y,hit.point.z);
				MainClient.ClientRS.Send(MessageType.CreateObjRequest, new mCreateObjRequest(){
					id = currentSpell.Id,
					pos = localPost,
					isDirected = true});
				}		
			NewSpellCast = null;
		}
	}

	private Vector2 RevertMousePos(Vector2 mousePos) {
		Vector2 newMousePos;
		newMousePos.x = mousePos.x;
		// Converts input y, measured from the bottom, to GUI y from the top: with sH 1080, 1000
		// becomes 80.
		newMousePos.y = sH - mousePos.y;
		return newMousePos;
	}
}
