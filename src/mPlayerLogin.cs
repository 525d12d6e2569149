/*
 * Network message with Login, Password, LoginType and GameVersion. Three strings and one packed
 * integer are written and read in one fixed order that both methods must keep.
 */
using UnityEngine;
using UnityEngine.Networking;

public class mPlayerLogin : MessageBase
{
	public string Login;

	public string Password;

	public int LoginType;

	public string GameVersion;

	public override void Deserialize(NetworkReader reader)
	{
		this.Login = reader.ReadString();
		this.Password = reader.ReadString();
		this.LoginType = (int)reader.ReadPackedUInt32();
		this.GameVersion = reader.ReadString();
	}

	public override void Serialize(NetworkWriter writer)
	{
		writer.Write(this.Login);
		writer.Write(this.Password);
		writer.WritePackedUInt32((uint)this.LoginType);
		writer.Write(this.GameVersion);
	}
}
