/*
 * Defines the messages for spawning and moving objects: a spawn record, a pose, a position with or
 * without a MessageId, a rotation alone, and a request to create an object. Each class's
 * Deserialize reads its fields in exactly the order its Serialize writes them, with ints as packed
 * unsigned integers and vectors and quaternions through the writer's own overloads. Changing the
 * order or adding a field on one side only would shift every later read.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Ints are cast to uint for packing; a negative value such as -1 is written in the longest packed
/// form and comes back as -1 when cast back on read.
/// </summary>
public class mSpawn : MessageBase
{
    public int prefubNum;
    public int connectionId;
    public Vector3 position;
    public Quaternion rotation;
    public int id;
    public string name;
    public int trackingId;
    
    public override void Deserialize(NetworkReader reader)
    { 
        prefubNum = (int)reader.ReadPackedUInt32();
        connectionId = (int)reader.ReadPackedUInt32();
        position = reader.ReadVector3();
        rotation = reader.ReadQuaternion();
        id = (int)reader.ReadPackedUInt32();
        name = reader.ReadString();
        trackingId = (int)reader.ReadPackedUInt32();
    }   

    public override void Serialize(NetworkWriter writer)
    { 
        writer.WritePackedUInt32((uint)prefubNum);
        writer.WritePackedUInt32((uint)connectionId);    
        writer.Write(position);
        writer.Write(rotation);
        writer.WritePackedUInt32((uint)id);
        writer.Write(name);
        writer.WritePackedUInt32((uint)trackingId);
    }
}

/// <summary>
/// Carries a full pose for the object id, plus a MessageId integer sent after the rotation.
/// </summary>
public class mPositionRotation:MessageBase
{
    public int id;
    public Vector3 pos;
    public Quaternion rot;
    public int MessageId;


    public override void Deserialize(NetworkReader reader)
    {
        id = (int)reader.ReadPackedUInt32();
        pos = reader.ReadVector3();
        rot = reader.ReadQuaternion();
        MessageId = (int)reader.ReadPackedUInt32();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)id);
        writer.Write(pos);
        writer.Write(rot);
        writer.WritePackedUInt32((uint)MessageId);
    }
}

/// <summary>
/// Same layout as mPositionRotation without the rotation: id, pos, then MessageId.
/// </summary>
public class mCorrctPosition : MessageBase
{
    public int id;
    public Vector3 pos; 
    public int MessageId;


    public override void Deserialize(NetworkReader reader)
    {
        id = (int)reader.ReadPackedUInt32();
        pos = reader.ReadVector3(); 
        MessageId = (int)reader.ReadPackedUInt32();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)id);
        writer.Write(pos); 
        writer.WritePackedUInt32((uint)MessageId);
    }
}

/// <summary>
/// Position-only update for an object id, without the MessageId field.
/// </summary>
public class mPosition:MessageBase
{
    public int id;
    public Vector3 pos;


    public override void Deserialize(NetworkReader reader)
    {
        id = (int)reader.ReadPackedUInt32();
        pos = reader.ReadVector3();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)id);
        writer.Write(pos);
    }
}

public class mRotation:MessageBase
{
    public int id;   
    public Quaternion rot;


    public override void Deserialize(NetworkReader reader)
    {
        id = (int)reader.ReadPackedUInt32(); 
        rot = reader.ReadQuaternion();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)id); 
        writer.Write(rot);
    }
}

/// <summary>
/// Request carrying an id, a position and an isDirected flag, with the bool written last.
/// </summary>
public class mCreateObjRequest:MessageBase
{
    public int id;
    public Vector3 pos;
    public bool isDirected;


    public override void Deserialize(NetworkReader reader)
    {
        id = (int)reader.ReadPackedUInt32();
        pos = reader.ReadVector3();
        isDirected = reader.ReadBoolean();
    }

    public override void Serialize(NetworkWriter writer)
    {
        writer.WritePackedUInt32((uint)id);
        writer.Write(pos);
        writer.Write(isDirected);
    }
}
