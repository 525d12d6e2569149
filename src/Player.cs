/*
 * Holds the current player's stats, equipment, spells and friends in static members, so the whole
 * program shares one player state. SetPlayerCharacteristic copies an mPlayer's numbers, finds the
 * equipped cloak and staff, derives HP and MP, and parses '|'-separated strings into item, spell
 * and spell-slot lists. SetPlayerFriends rebuilds Friends from a similar string. Both methods
 * catch and log any exception, so a failure ends the refill without reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static public class Player
{
	// Параметры игрока
	static public int Id { get; set; }
	static public string Login { get; set; }
	static public int lvl { get; set; }
	static public int point { get; set; }
	static public int exp { get; set; }
	static public int intell { get; set; }
	static public int wisdom { get; set; }
	static public int str { get; set; }
	static public int gold { get; set; }
	static public int dressId { get; set; }
	static public int staffId { get; set; }
	static public int kristal { get; set; }
	static public int CompanyLvl { get; set; }
	static public string Password { get; set; }

	// Колекция вещей, заклинаний, тремов и т.д. игрока
	static public List<Spell> Spells = new List<Spell>();
	static public List<SpellCell> PlayerSpellBook = new List<SpellCell>();
	static public List<SchoolMagic> Schools = new List<SchoolMagic>();
	static public List<int> dress = new List<int>();
	static public List<int> staffs = new List<int>();
	static public Dictionary<string, int> Friends = new Dictionary<string, int>();
	static public Dress Cloack { get; set; }
	static public Dress Staff { get; set; }

	// HP игрока
	static public int HP { get; set; }
	static public int MP { get; set; }
	static public int MaxHP { get; set; }
	static public int MaxMP { get; set; }
	static public bool IsStun = false;
	
	/// <summary>
	/// Needs DressCollection and SpellBook filled first; if a step throws, fields already set keep
	/// their new values and later ones keep their old values.
	/// </summary>
	static public void SetPlayerCharacteristic(mPlayer pl)
	{
		try
		{   // Заполняем КОНСТАНТЫ игрока
			Login = pl.Login;
			lvl = pl.lvl;
			point = pl.point;
			exp = pl.exp;
			intell = pl.intell;
			wisdom = pl.wisdom;
			str = pl.str;
			gold = pl.gold;
			dressId = pl.dressId;
			staffId = pl.staffId;
			kristal = pl.kristal;
			CompanyLvl = pl.CompanyLvl;

			// FirstOrDefault gives null for an unknown id, and the HP line below then throws.
			Cloack = DressCollection.CloakCollection.FirstOrDefault(x => x.id == dressId);
			Staff = DressCollection.StaffsCollection.FirstOrDefault(x => x.id == staffId);

			// Вычисляем константные параметры HP и MP
			HP = str * 10 + Cloack.con * 10 + Staff.con * 10;
			// Each point counts 10: str 5, cloak con 2 and staff con 3 give HP 50 + 20 + 30 = 100,
			// and MaxHP and MaxMP start at these totals.
			MP = wisdom * 10 + Cloack.mean * 10 + Staff.mean * 10;
			MaxHP = HP;
			MaxMP = MP;

            // Запоняем коллекцию кущенных вещей
            dress.Clear();
			// A trailing separator, as in "3|7|", yields an empty last token that is skipped,
			// giving [3, 7]; a non-numeric token makes Convert.ToInt32 throw.
			foreach (var dr in pl.DressItems.Split('|'))
				if (dr != string.Empty)
					dress.Add(Convert.ToInt32(dr));
			
            // Заполняем коллекцию купленных посохов
            staffs.Clear();
			foreach (var sr in pl.StaffItems.Split('|'))
				if (sr != string.Empty)
					staffs.Add(Convert.ToInt32(sr));

            // Заполняем коллекцию изученных заклинаний
            Spells.Clear();
			foreach (var sr in pl.Spells.Split('|'))
				if (sr != string.Empty)
				{
					var spellItem = sr;
					// First throws when no spell in SpellBook.MainBook has this name.
					Spells.Add(SpellBook.MainBook.First(x => x.Name == spellItem));
				}

            PlayerSpellBook.Clear();
            // i counts only non-empty tokens and serves as both the slot number and the
            // SpellsRects index: "A|0|" gives slot 0 holding spell A and slot 1 empty, since "0"
            // marks an empty slot.
            int i = 0;
            foreach (var item in pl.CurrentPlayerSpells.Split('|'))
			if (item != string.Empty)
			{
				if (item == "0")
					PlayerSpellBook.Add(new SpellCell(i, false, null, SpellBook.SpellsRects[i]));
				else
				{
					var spell = new Spell(SpellBook.MainBook.First(x => x.Name == item));
					PlayerSpellBook.Add(new SpellCell(i, true, spell, SpellBook.SpellsRects[i]));
				}
				i++;
			}

            // Коллекция стихийных маст
            Schools.Clear();
			// Each school sums the cloak's and the staff's bonus for that element.
			Schools.Add(new SchoolMagic("Fire", DressCollection.CloakCollection.First(x => x.id == dressId).fire + DressCollection.StaffsCollection.First(x => x.id == staffId).fire));
			Schools.Add(new SchoolMagic("Water", DressCollection.CloakCollection.First(x => x.id == dressId).water + DressCollection.StaffsCollection.First(x => x.id == staffId).water));
			Schools.Add(new SchoolMagic("Air", DressCollection.CloakCollection.First(x => x.id == dressId).air + DressCollection.StaffsCollection.First(x => x.id == staffId).air));
			Schools.Add(new SchoolMagic("Earth", DressCollection.CloakCollection.First(x => x.id == dressId).earth + DressCollection.StaffsCollection.First(x => x.id == staffId).earth));
			Schools.Add(new SchoolMagic("Death", DressCollection.CloakCollection.First(x => x.id == dressId).death + DressCollection.StaffsCollection.First(x => x.id == staffId).death));
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}
	}

	/// <summary>
	/// "a=1|b=0|c" gives a = 1, b = 2 (any value other than "1") and c = 0 (no '='); Friends is
	/// then rebuilt in descending value order, with the 2s first.
	/// </summary>
	static public void SetPlayerFriends(string friends)
	{
		try
		{
			// A repeated name makes Dictionary.Add throw, and the catch then leaves Friends partly
			// filled and unsorted.
			Friends.Clear();
			foreach (var f in friends.Split('|'))
			{
				if (f != string.Empty)
				{
					var element = f.Split('=');
					if (element.Count() > 1)
					{
						if (element[1] == "1")
							Friends.Add(element[0], 1);
						else
							Friends.Add(element[0], 2);
					}
					else
						Friends.Add(f, 0);
				}
			}
			// сортируем коллекию по Value
			Friends = Friends.OrderByDescending(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
		}
		catch(Exception e)
		{
			Debug.Log(e);
		}
	}
}
