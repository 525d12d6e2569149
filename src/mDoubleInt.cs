/*
 * Network message carrying two ints as packed unsigned integers, read back in the order they are
 * written; a negative value survives the uint cast but takes the longest packed form.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mDoubleInt : MessageBase
{
	public int message1;

    public int message2;

	public override void Deserialize(NetworkReader reader)
	{
		this.message1 = (int)reader.ReadPackedUInt32();
		this.message2 = (int)reader.ReadPackedUInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.message1);
		writer.WritePackedUInt32((uint)this.message2);
	}
}
