/*
 * Network message carrying a single bool, written and read with one matching call.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mBoolMessage : MessageBase
{
	public bool message;

	public override void Deserialize(NetworkReader reader)
	{
		this.message = reader.ReadBoolean();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(this.message);
	}
}
