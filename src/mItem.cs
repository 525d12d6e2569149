/*
 * Network message pairing an id with a type string, written and read in that order.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mItem : MessageBase
{
	public int id;

	public string type;

	public override void Deserialize(NetworkReader reader)
	{
		this.id = (int)reader.ReadPackedUInt32();
		this.type = reader.ReadString();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.id);
		writer.Write(this.type);
	}
}
