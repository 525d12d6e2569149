using UnityEngine;

/// <summary>
/// Holds one spell's settings and its running cooldown. Both constructors start CurrentCooldown at
/// Cooldown, so a new spell counts as ready at once under the CurrentCooldown &gt;= Cooldown test
/// used when casting.
/// </summary>
public class Spell {
	public int Id;
	public string Name;
	public int Lvl;
	public Texture2D SpellTx;
	public int ManaCost;
	public int SpellRectNum;
	public float Cooldown;
	public float CurrentCooldown;
	public bool IsDirected;
	public string School;
	public int Price;
	public float Speed;


	public Spell(int id,string name, int lvl, Texture2D spellTx,int manaCost,float cooldown,bool isDirected,string school, int price,float speed){
		this.Id = id;
		this.Name = name;
		this.SpellTx = spellTx;
		this.ManaCost = manaCost;
		this.Cooldown = cooldown;
		this.CurrentCooldown = Cooldown;
		this.Lvl = lvl;
		this.IsDirected = isDirected;
		this.School = school;
		this.Price = price;
		this.Speed = speed;
	}
	
	/// <summary>
	/// Copies every field but SpellRectNum, which stays 0, shares the texture reference and resets
	/// the cooldown to ready instead of copying it.
	/// </summary>
	public Spell(Spell spell){
		this.Id = spell.Id;
		this.Name = spell.Name;

		this.SpellTx = spell.SpellTx;
		this.ManaCost = spell.ManaCost;
		this.Cooldown = spell.Cooldown;
		this.CurrentCooldown = Cooldown;
		this.Lvl = spell.Lvl;
		this.IsDirected = spell.IsDirected;
		this.School = spell.School;
		this.Price = spell.Price;
		this.Speed = spell.Speed;
	}
}
