/*
 * Network message pairing a PartyId with a Login, sent as a packed integer followed by a string.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mParty : MessageBase
{
	public int PartyId;

	public string Login;

	public override void Deserialize(NetworkReader reader)
	{
		this.PartyId = (int)reader.ReadPackedUInt32();
		this.Login = reader.ReadString();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.WritePackedUInt32((uint)this.PartyId);
		writer.Write(this.Login);
	}
}
