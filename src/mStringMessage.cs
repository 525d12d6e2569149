/*
 * Network message carrying one string, written and read with a single call.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mStringMessage : MessageBase
{
	public string message;

	public override void Deserialize(NetworkReader reader)
	{
		this.message = reader.ReadString();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(this.message);
	}
}
