/*
 * Reads and writes the ObjectSost array of a network message as a 16-bit count followed by each
 * entry's packed Id, its Vector3 position and its Quaternion rotation. The reader and the writer
 * must keep the same field order, or every later entry is read shifted. A null array is written as
 * count 0 and reads back as an empty array, not as null.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Unity
{
    /// <summary>
    /// What Unity's build generates for the ObjectSost array of mObjectsSost: a count (0 for
    /// null), then each entry's Id, Pos and Rot.
    /// </summary>
    public class GeneratedNetworkCode
    {
        public static ObjectSost[] _ReadArrayObjectSost_None(NetworkReader reader)
        {
            int count = reader.ReadUInt16();
            ObjectSost[] array = new ObjectSost[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = new ObjectSost
                {
                    Id = (int)reader.ReadPackedUInt32(),
                    Pos = reader.ReadVector3(),
                    Rot = reader.ReadQuaternion()
                };
            }
            return array;
        }

        public static void _WriteArrayObjectSost_None(NetworkWriter writer, ObjectSost[] value)
        {
            if (value == null)
            {
                writer.Write((ushort)0);
                return;
            }
            writer.Write((ushort)value.Length);
            foreach (ObjectSost item in value)
            {
                writer.WritePackedUInt32((uint)item.Id);
                writer.Write(item.Pos);
                writer.Write(item.Rot);
            }
        }
    }
}
