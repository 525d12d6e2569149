/*
 * Network message with a message string and two ints, dSost and cSost. The string is written first
 * and the ints follow in that order, which Deserialize must match.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mStringSostMessage : MessageBase
{
	public string message;

	public int dSost;

	public int cSost;

	public override void Deserialize(NetworkReader reader)
	{
		this.message = reader.ReadString();
		this.dSost = (int)reader.ReadPackedUInt32();
		this.cSost = (int)reader.ReadPackedUInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(this.message);
		writer.WritePackedUInt32((uint)this.dSost);
		writer.WritePackedUInt32((uint)this.cSost);
	}
}
