using UnityEngine;
using System.Collections.Generic;

public class SpellBook : MonoBehaviour {

    /// <summary>
    /// Static, so the catalogue outlives this component; Player looks spells up in it by Name.
    /// Like DressCollection, each Awake clears it before adding the entries.
    /// </summary>
    public static List<Spell> MainBook = new List<Spell>();

    /// <summary>
    /// One rect per spell cell in GUI pixels: five in the left bar, then five in the right bar.
    /// </summary>
    public static List<Rect> SpellsRects = new List<Rect>();

    public Texture2D FireArrowTx;
    public Texture2D DeathCoilTx;
    public Texture2D EnergyBallTx;
    public Texture2D CleanSpellTx;
    public Texture2D LightningSpellTx;
    public Texture2D StunSpellTx;
    public Texture2D PowerShieldTx;
    public Texture2D CourseSpellTx;
    public Texture2D TeleportSpellTx;
    public Texture2D FireBallTx;
    public Texture2D HealSpellTx;
    public Texture2D MirorShieldTx;
    public Texture2D MortalStrikeTx;
    public Texture2D ContrSpellTx;
    public Texture2D NaturesFuryTx;
    public Texture2D FireStormTx;
    public Texture2D BlindnessTx;
    public Texture2D GlobeOfInvulnerabilityTx;

    /// <summary>
    /// Argument order follows the Spell constructor: id, name, lvl, texture, mana, cooldown,
    /// directed, school, price, speed. The names are the spell keys of AllDictionarys.
    /// </summary>
    void Awake() {
        MainBook.Clear();
        MainBook.Add(new Spell(1, "FireArrow", 1, FireArrowTx, 10, 2, true, "Fire", 0, 8));
        MainBook.Add(new Spell(2, "DeathCoil", 1, DeathCoilTx, 15, 3, true, "Death", 20, 7));
        MainBook.Add(new Spell(3, "EnergyBall", 2, EnergyBallTx, 20, 4, true, "Death", 40, 6));
        MainBook.Add(new Spell(4, "CleanSpell", 2, CleanSpellTx, 15, 8, false, "Water", 40, 0));
        MainBook.Add(new Spell(5, "LightningSpell", 3, LightningSpellTx, 30, 5, true, "Air", 70, 12));
        MainBook.Add(new Spell(6, "StunSpell", 3, StunSpellTx, 25, 10, true, "Air", 80, 8));
        MainBook.Add(new Spell(7, "PowerShield", 3, PowerShieldTx, 25, 12, false, "Earth", 80, 0));
        MainBook.Add(new Spell(8, "CourseSpell", 4, CourseSpellTx, 25, 8, true, "Death", 110, 7));
        // The teleport is aimed at a point on the floor.
        MainBook.Add(new Spell(9, "TeleportSpell", 4, TeleportSpellTx, 30, 15, true, "Air", 120, 0));
        MainBook.Add(new Spell(10, "FireBall", 5, FireBallTx, 35, 6, true, "Fire", 150, 7));
        MainBook.Add(new Spell(11, "HealSpell", 5, HealSpellTx, 40, 15, false, "Water", 160, 0));
        MainBook.Add(new Spell(12, "MirorShield", 6, MirorShieldTx, 35, 15, false, "Water", 200, 0));
        MainBook.Add(new Spell(13, "MortalStrike", 6, MortalStrikeTx, 45, 8, true, "Death", 210, 9));
        MainBook.Add(new Spell(14, "ContrSpell", 7, ContrSpellTx, 40, 20, false, "Air", 250, 0));
        MainBook.Add(new Spell(15, "NaturesFury", 8, NaturesFuryTx, 50, 20, true, "Earth", 300, 6));
        MainBook.Add(new Spell(16, "FireStorm", 9, FireStormTx, 60, 15, true, "Fire", 380, 5));
        MainBook.Add(new Spell(17, "Blindness", 9, BlindnessTx, 50, 25, false, "Air", 400, 0));
        MainBook.Add(new Spell(18, "GlobeOfInvulnerability", 10, GlobeOfInvulnerabilityTx, 60, 30, false, "Earth", 500, 0));

        // The cells sit inside the side bars that PlayerControll draws: left from 0 to 0.1 of the
        // screen width, right from 0.9.
        float sW = Screen.width;
        float sH = Screen.height;
        SpellsRects = new List<Rect>();
        for (int i = 0; i < 10; i++)
            SpellsRects.Add(new Rect((i < 5 ? 0.01f : 0.91f) * sW, (0.05f + 0.19f * (i % 5)) * sH, 0.08f * sW, 0.15f * sH));
    }

}
