/*
 * Network message with a player string and a message string, read back in the order they are
 * written.
 */
using UnityEngine;
using UnityEngine.Networking;
public class mSendMessage : MessageBase
{
    public string player;
    public string message; 
    public override void Deserialize(NetworkReader reader)
    {
        player = reader.ReadString();
        message = reader.ReadString();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.Write(player);
        writer.Write(message);
    }
}
