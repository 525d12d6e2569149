/*
 * Network message with two ids, a prefuNnum number and a position. Deserialize must read the
 * fields in the exact order Serialize writes them: three packed integers, then a Vector3.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mDestroyObj : MessageBase
{
	public int id1;
	public int id2;

    public int prefuNnum;
    public Vector3 pos;

	public override void Deserialize(NetworkReader reader)
	{
		this.id1 = (int)reader.ReadPackedUInt32();
		this.id2 = (int)reader.ReadPackedUInt32();
		this.prefuNnum = (int)reader.ReadPackedUInt32();
        this.pos = reader.ReadVector3();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.id1);
		writer.WritePackedUInt32((uint)this.id2);
		writer.WritePackedUInt32((uint)this.prefuNnum);
        writer.Write(this.pos);
	}
}
