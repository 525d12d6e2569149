/*
 * Round-trips every message class through NetworkWriter and NetworkReader and compares the result
 * field by field with a reflection dump. Each read object is created empty from the sent object's
 * type, so Serialize and Deserialize must handle every field, in the same order.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class ProtocolTests
{
    // Job 27: every message class writes and reads back the same values.
    [Fact]
    public void EveryMessageClassReadsBackWhatItWrote()
    {
        Vector3 pos = new Vector3(1.5f, -2, 3);
        Quaternion rot = new Quaternion(0, 0.6f, 0, 0.8f);
        // The values test edge cases: negative ints, 70000 (more than 16 bits), port 65535, an
        // empty string, an empty array, non-ASCII text and a space in a password.
        MessageBase[] messages =
        {
            new mBoolMessage { message = true },
            new mDestroyObj { id1 = 3, id2 = -1, prefuNnum = 2, pos = pos },
            new mDoubleInt { message1 = -5, message2 = 70000 },
            new mIntMessage { message = -1 },
            new mIpPort { ip = "127.0.0.1", port = 65535 },
            new mItem { id = 7, type = "staff" },
            new mSpawn { prefubNum = 1, connectionId = 8, position = pos, rotation = rot, id = 12, name = "merlin", trackingId = 4 },
            new mPositionRotation { id = 2, pos = pos, rot = rot, MessageId = 300 },
            new mCorrctPosition { id = 2, pos = pos, MessageId = 301 },
            new mPosition { id = 0, pos = pos },
            new mRotation { id = 5, rot = rot },
            new mCreateObjRequest { id = 9, pos = pos, isDirected = true },
            new mObjectsSost { messageId = 4, message = new[] { new ObjectSost { Id = 1, Pos = pos, Rot = rot }, new ObjectSost { Id = -2, Pos = -pos, Rot = Quaternion.identity } } },
            new mObjectsSost { messageId = 5, message = new ObjectSost[0] },
            new mParty { PartyId = 11, Login = "морgana" },
            new mPlayer { ConnectionId = 1, Login = "wizard", lvl = 3, point = 4, exp = 120, intell = 5, wisdom = 6, str = 7, gold = 250, dressId = 101, staffId = 201, kristal = 2, CompanyLvl = 7,
                Spells = "FireArrow|HealSpell", DressItems = "101|102", StaffItems = "201", CurrentPlayerSpells = "FireArrow|0", ConnectionMessage = "", ConnectionType = 2 },
            new mPlayerLogin { Login = "wizard", Password = "p w", LoginType = 1, GameVersion = "1.0" },
            new mSendMessage { player = "merlin", message = "hello there" },
            new mSpell { SpellCellNum = 3, SpellName = "FireBall" },
            new mStringMessage { message = "" },
            new mStringSostMessage { message = "x", dSost = 0, cSost = 21 },
        };
        foreach (MessageBase sent in messages)
        {
            NetworkWriter writer = new NetworkWriter();
            sent.Serialize(writer);
            // Activator needs a public parameterless constructor on every message type.
            MessageBase read = (MessageBase)System.Activator.CreateInstance(sent.GetType());
            read.Deserialize(new NetworkReader(writer.ToArray()));
            Assert.Equal(Dump(sent), Dump(read));
        }
    }

    /// <summary>
    /// Turns null, strings and primitives into text, turns any other enumerable into a bracketed
    /// list, and recurses into public fields for everything else. Strings are tested before
    /// IEnumerable so they are not dumped character by character, and properties are ignored.
    /// </summary>
    static string Dump(object o)
    {
        if (o == null || o is string || o.GetType().IsPrimitive)
            return o?.ToString() ?? "null";
        if (o is IEnumerable items)
            return "[" + string.Join(",", items.Cast<object>().Select(Dump)) + "]";
        return "{" + string.Join(",", o.GetType().GetFields().Select(f => f.Name + "=" + Dump(f.GetValue(o)))) + "}";
    }
}
