/*
 * Ties a spell-book slot id, sent with cast requests, to its spell and the GUI rectangle where it
 * is drawn and clicked.
 */
using UnityEngine;

public class SpellCell {
	public int Id;
    public bool IsHaveSpell;
    public Spell Spell;
	public Rect SpellRect;

    public SpellCell(int id, bool isHaveSpell, Spell spell, Rect spellRect)
    {
        this.Id = id;
        this.IsHaveSpell = isHaveSpell;
        this.Spell = spell;
        this.SpellRect = spellRect;
    }
}
