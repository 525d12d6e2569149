// Stand-in for the game's main server and room server (a game's server is not rebuilt): it listens
// on a loopback port, takes one client and plays a script that the person running it writes:
//   send NAME CLASS field=value ...   sends the game's message class CLASS as MessageType.NAME
//   expect NAME CLASS                 waits for MessageType.NAME from the client, decoded as CLASS
//   wait SECONDS                      pauses the script
//   close                             drops the client
// Values: numbers, true/false, text (in double quotes when it holds spaces or is empty), Vector3 as
// x,y,z, Quaternion as x,y,z,w, and an ObjectSost array as id:x,y,z:x,y,z,w entries joined by ';'.
// Every message the client sends is printed as it comes, with its fields where the script names
// its class. After the last line the link is kept until the client leaves.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public class ScriptServer
{
    public readonly ConcurrentQueue<(string Name, MessageBase Message)> Received = new ConcurrentQueue<(string, MessageBase)>();
    public volatile bool ScriptDone;

    static readonly Assembly Game = typeof(MessageType).Assembly;
    readonly TcpListener listener;
    readonly List<string[]> lines;
    readonly Dictionary<string, Type> decodeAs = new Dictionary<string, Type>();
    readonly TextWriter output;

    public ScriptServer(int port, string script, TextWriter output)
    {
        this.output = output;
        lines = script.Split('\n').Select(Tokens).Where(t => t.Length > 0 && !t[0].StartsWith("#")).ToList();
        foreach (string[] line in lines.Where(l => l[0] == "expect"))
            decodeAs[line[1]] = Game.GetType(line[2], true);
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public Task Start() => Task.Run(Run);

    // Takes one client, plays the script, then keeps the link until the client leaves.
    public void Run()
    {
        using TcpClient client = listener.AcceptTcpClient();
        NetworkStream stream = client.GetStream();
        Task reading = Task.Run(() =>
        {
            NetworkMessage msg;
            while ((msg = NetworkFraming.Read(stream)) != null)
                Receive(msg);
        });
        Dictionary<string, int> expected = new Dictionary<string, int>();
        foreach (string[] line in lines)
        {
            if (line[0] == "send")
            {
                NetworkFraming.Write(stream, TypeId(line[1]), Build(line[2], line.Skip(3)));
            }
            else if (line[0] == "expect")
            {
                int count = expected[line[1]] = expected.GetValueOrDefault(line[1]) + 1;
                while (Received.Count(r => r.Name == line[1]) < count && !reading.IsCompleted)
                    Thread.Sleep(10);
            }
            else if (line[0] == "wait")
            {
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line[1], CultureInfo.InvariantCulture)));
            }
            else if (line[0] == "close")
            {
                client.Close();
            }
        }
        ScriptDone = true;
        reading.Wait();
        listener.Stop();
    }

    void Receive(NetworkMessage msg)
    {
        string name = typeof(MessageType).GetFields().FirstOrDefault(f => (short)f.GetValue(null) == msg.msgType)?.Name ?? msg.msgType.ToString();
        MessageBase message = null;
        string text = "recv " + name;
        if (decodeAs.TryGetValue(name, out Type type))
        {
            message = (MessageBase)Activator.CreateInstance(type);
            message.Deserialize(msg.reader);
            foreach (FieldInfo f in type.GetFields())
                text += " " + f.Name + "=" + Show(f.GetValue(message));
        }
        Received.Enqueue((name, message));
        output.WriteLine(text);
    }

    static short TypeId(string name) => (short)typeof(MessageType).GetField(name).GetValue(null);

    static MessageBase Build(string className, IEnumerable<string> fields)
    {
        MessageBase message = (MessageBase)Activator.CreateInstance(Game.GetType(className, true));
        foreach (string field in fields)
        {
            int eq = field.IndexOf('=');
            FieldInfo f = message.GetType().GetField(field.Substring(0, eq));
            f.SetValue(message, Parse(f.FieldType, field.Substring(eq + 1)));
        }
        return message;
    }

    static object Parse(Type type, string value)
    {
        if (type == typeof(Vector3) || type == typeof(Quaternion))
        {
            float[] n = value.Split(',').Select(Number).ToArray();
            return type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : new Quaternion(n[0], n[1], n[2], n[3]);
        }
        if (type == typeof(ObjectSost[]))
            return value.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(':')).Select(p => new ObjectSost
            {
                Id = int.Parse(p[0]),
                Pos = (Vector3)Parse(typeof(Vector3), p[1]),
                Rot = (Quaternion)Parse(typeof(Quaternion), p[2])
            }).ToArray();
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static string Show(object value)
    {
        if (value is ObjectSost[] array)
            return string.Join(";", array.Select(o => o.Id + ":" + Plain(o.Pos.x, o.Pos.y, o.Pos.z) + ":" + Plain(o.Rot.x, o.Rot.y, o.Rot.z, o.Rot.w)));
        if (value is Vector3 v)
            return Plain(v.x, v.y, v.z);
        if (value is Quaternion q)
            return Plain(q.x, q.y, q.z, q.w);
        return value is string s ? "\"" + s + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    static string Plain(params float[] values) => string.Join(",", values.Select(x => x.ToString(CultureInfo.InvariantCulture)));

    // Splits a line at spaces; double quotes keep spaces in a value, and "" is an empty value.
    static string[] Tokens(string line)
    {
        List<string> tokens = new List<string>();
        StringBuilder token = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
                quoted = !quoted;
            else if (c == ' ' && !quoted)
            {
                if (any)
                    tokens.Add(token.ToString());
                token.Clear();
                any = false;
                continue;
            }
            else
                token.Append(c);
            any = true;
        }
        if (any)
            tokens.Add(token.ToString());
        return tokens.ToArray();
    }
}
