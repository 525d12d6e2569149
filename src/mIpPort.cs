/*
 * Network message pairing an ip string with a port number; the string goes first on the wire and
 * must be read first.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mIpPort : MessageBase
{
	public string ip;

	public int port;

	public override void Deserialize(NetworkReader reader)
	{
		this.ip = reader.ReadString();
		this.port = (int)reader.ReadPackedUInt32();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(this.ip);
		writer.WritePackedUInt32((uint)this.port);
	}
}
