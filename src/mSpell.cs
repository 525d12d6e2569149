/*
 * Network message naming a spell and a slot: SpellCellNum as a packed integer, then SpellName as a
 * string.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mSpell : MessageBase
{
	public int SpellCellNum;

	public string SpellName;

	public override void Deserialize(NetworkReader reader)
	{
		this.SpellCellNum = (int)reader.ReadPackedUInt32();
		this.SpellName = reader.ReadString();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.SpellCellNum);
		writer.Write(this.SpellName);
	}
}
