/*
 * Network message carrying a messageId and an array of ObjectSost entries, each an Id with a
 * position and a rotation. The packed messageId must come before the array, which goes through the
 * matching _Write and _Read ObjectSost array helpers.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ObjectSost
{
    public int Id;
    public Vector3 Pos;
    public Quaternion Rot;
}

public class mObjectsSost : MessageBase
{
    public int messageId;
    public ObjectSost[] message;

    public override void Deserialize(NetworkReader reader)
    {
        messageId = (int)reader.ReadPackedUInt32();
        message = Unity.GeneratedNetworkCode._ReadArrayObjectSost_None(reader);
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)messageId);
        Unity.GeneratedNetworkCode._WriteArrayObjectSost_None(writer, message);
    }
}
