/*
 * Network message carrying one int, sent as a packed unsigned integer so that small values take
 * fewer bytes.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mIntMessage : MessageBase
{
	public int message;

	public override void Deserialize(NetworkReader reader)
	{
		this.message = (int)reader.ReadPackedUInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.message);
	}
}
