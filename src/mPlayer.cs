/*
 * Network message carrying a full player record: a ConnectionId, the login, eleven integer stats,
 * four strings for spells, dress items, staff items and current spell slots, then a
 * ConnectionMessage and a ConnectionType. Player.SetPlayerCharacteristic copies these fields into
 * the static Player state.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mPlayer : MessageBase
{
	public int ConnectionId;

	public string Login;

	public int lvl;

	public int point;

	public int exp;

	public int intell;

	public int wisdom;

	public int str;

	public int gold;

	public int dressId;

	public int staffId;

	public int kristal;

	public int CompanyLvl;

	/// <summary>
	/// Spells, DressItems, StaffItems and CurrentPlayerSpells are split on '|' by
	/// Player.SetPlayerCharacteristic, so their tokens must follow that format.
	/// </summary>
	public string Spells;

	public string DressItems;

	public string StaffItems;

	public string CurrentPlayerSpells;

	public string ConnectionMessage;

	public int ConnectionType;


	/// <summary>
	/// Fields are read in the same order Serialize writes them; any mismatch shifts every value
	/// that follows.
	/// </summary>
	public override void Deserialize(NetworkReader reader)
	{
		this.ConnectionId = (int)reader.ReadPackedUInt32();
		this.Login = reader.ReadString();
		this.lvl = (int)reader.ReadPackedUInt32();
		this.point = (int)reader.ReadPackedUInt32();
		this.exp = (int)reader.ReadPackedUInt32();
		this.intell = (int)reader.ReadPackedUInt32();
		this.wisdom = (int)reader.ReadPackedUInt32();
		this.str = (int)reader.ReadPackedUInt32();
		this.gold = (int)reader.ReadPackedUInt32();
		this.dressId = (int)reader.ReadPackedUInt32();
		this.staffId = (int)reader.ReadPackedUInt32();
		this.kristal = (int)reader.ReadPackedUInt32();
		this.CompanyLvl = (int)reader.ReadPackedUInt32();
		this.Spells = reader.ReadString();
		this.DressItems = reader.ReadString();
		this.StaffItems = reader.ReadString();
		this.CurrentPlayerSpells = reader.ReadString();
		this.ConnectionMessage = reader.ReadString();
		this.ConnectionType = (int)reader.ReadPackedUInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.ConnectionId);
		writer.Write(this.Login);
		writer.WritePackedUInt32((uint)this.lvl);
		writer.WritePackedUInt32((uint)this.point);
		writer.WritePackedUInt32((uint)this.exp);
		writer.WritePackedUInt32((uint)this.intell);
		writer.WritePackedUInt32((uint)this.wisdom);
		writer.WritePackedUInt32((uint)this.str);
		writer.WritePackedUInt32((uint)this.gold);
		writer.WritePackedUInt32((uint)this.dressId);
		writer.WritePackedUInt32((uint)this.staffId);
		writer.WritePackedUInt32((uint)this.kristal);
		writer.WritePackedUInt32((uint)this.CompanyLvl);
		writer.Write(this.Spells);
		writer.Write(this.DressItems);
		writer.Write(this.StaffItems);
		writer.Write(this.CurrentPlayerSpells);
		writer.Write(this.ConnectionMessage);
		writer.WritePackedUInt32((uint)this.ConnectionType);
	}
}
