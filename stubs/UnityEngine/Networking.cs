// Stand-in for Unity's old networking layer (UnityEngine.Networking), written from its callers: it
// really sends the game's messages over TCP. Each message travels as one frame: a 4-byte length,
// then the message type and the body. Received frames wait in a queue and reach the registered
// handlers in order during the frame loop, never on a socket thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader) { }
        public virtual void Serialize(NetworkWriter writer) { }
    }

    public class NetworkWriter
    {
        readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray() => buffer.ToArray();

        public void Write(byte value) => buffer.WriteByte(value);
        public void Write(bool value) => Write((byte)(value ? 1 : 0));
        public void Write(ushort value) { Write((byte)value); Write((byte)(value >> 8)); }
        public void Write(float value) => buffer.Write(BitConverter.GetBytes(value), 0, 4);
        public void Write(Vector3 value) { Write(value.x); Write(value.y); Write(value.z); }
        public void Write(Quaternion value) { Write(value.x); Write(value.y); Write(value.z); Write(value.w); }

        // Length-prefixed UTF-8; null is written as empty.
        public void Write(string value)
        {
            // UNET's writer gives a string a two-byte length and rejects one of 32768 bytes or
            // more; this one writes the packed length of 1 to 5 bytes, so only the ReadString here
            // reads it back.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            WritePackedUInt32((uint)bytes.Length);
            buffer.Write(bytes, 0, bytes.Length);
        }

        // Seven bits a byte, low first, the high bit set while more follow: 1 to 5 bytes.
        public void WritePackedUInt32(uint value)
        {
            while (value >= 0x80)
            {
                Write((byte)(value | 0x80));
                value >>= 7;
            }
            Write((byte)value);
        }
    }

    public class NetworkReader
    {
        readonly byte[] data;
        int position;

        public NetworkReader(byte[] data) { this.data = data; }

        public byte ReadByte()
        {
            if (position >= data.Length)
                throw new IndexOutOfRangeException("NetworkReader: read past the end of the message");
            return data[position++];
        }

        public bool ReadBoolean() => ReadByte() != 0;
        public ushort ReadUInt16() => (ushort)(ReadByte() | ReadByte() << 8);
        public float ReadSingle() => BitConverter.ToSingle(new[] { ReadByte(), ReadByte(), ReadByte(), ReadByte() }, 0);
        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());

        public string ReadString()
        {
            int length = (int)ReadPackedUInt32();
            if (position + length > data.Length)
                throw new IndexOutOfRangeException("NetworkReader: string past the end of the message");
            string s = Encoding.UTF8.GetString(data, position, length);
            position += length;
            return s;
        }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadByte();
                value |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return value;
            }
        }
    }

    public class NetworkMessage
    {
        public short msgType;
        public NetworkReader reader;

        public T ReadMessage<T>() where T : MessageBase, new()
        {
            T message = new T();
            message.Deserialize(reader);
            return message;
        }
    }

    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public enum QosType
    {
        Reliable
    }

    public class ConnectionConfig
    {
        readonly List<QosType> channels = new List<QosType>();

        public byte AddChannel(QosType value)
        {
            channels.Add(value);
            return (byte)(channels.Count - 1);
        }
    }

    // The stand-in's own framing, shared by the client below and the server stand-in.
    public static class NetworkFraming
    {
        public static void Write(Stream stream, short msgType, MessageBase message)
        {
            NetworkWriter body = new NetworkWriter();
            body.Write((ushort)msgType);
            message.Serialize(body);
            byte[] bytes = body.ToArray();
            byte[] frame = new byte[4 + bytes.Length];
            BitConverter.GetBytes(bytes.Length).CopyTo(frame, 0);
            bytes.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
        }

        // The next frame, or null when the link has closed.
        public static NetworkMessage Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            byte[] body = head == null ? null : ReadExactly(stream, BitConverter.ToInt32(head, 0));
            if (body == null)
                return null;
            NetworkReader reader = new NetworkReader(body);
            return new NetworkMessage { msgType = (short)reader.ReadUInt16(), reader = reader };
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] data = new byte[count];
            try
            {
                stream.ReadExactly(data, 0, count);
                return data;
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is EndOfStreamException)
            {
                return null;
            }
        }
    }

    public class NetworkClient
    {
        static readonly List<NetworkClient> clients = new List<NetworkClient>();

        readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        // A null message marks the end of the link; gen tells which connection a frame came on.
        readonly ConcurrentQueue<(int gen, NetworkMessage msg)> inbox = new ConcurrentQueue<(int, NetworkMessage)>();
        readonly object sync = new object();
        TcpClient tcp;
        int generation;
        volatile bool connected;

        public NetworkClient()
        {
            lock (clients)
                clients.Add(this);
        }

        public bool isConnected => connected;

        /// <summary>
        /// Both arguments are ignored and the result is always true, whereas the real client
        /// applies the channel setup from the config.
        /// </summary>
        public bool Configure(ConnectionConfig config, int maxConnections) => true;

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) => handlers[msgType] = handler;

        // Opens the link in the background; isConnected turns true once it is up.
        public void Connect(string serverIp, int serverPort)
        {
            Disconnect();
            TcpClient socket;
            int gen;
            lock (sync)
            {
                socket = tcp = new TcpClient();
                gen = generation;
            }
            Task.Run(async () =>
            {
                try
                {
                    await socket.ConnectAsync(serverIp, serverPort);
                    lock (sync)
                    {
                        if (gen != generation)
                            return;
                        // Only the flag is raised here; unlike UNET, no MsgType.Connect message
                        // reaches a registered handler when the link comes up.
                        connected = true;
                    }
                    NetworkMessage msg;
                    while ((msg = NetworkFraming.Read(socket.GetStream())) != null)
                        inbox.Enqueue((gen, msg));
                }
                catch (Exception)
                {
                    // Refused or dropped: the link ends below.
                }
                inbox.Enqueue((gen, null));
            });
        }

        public bool Send(short msgType, MessageBase message)
        {
            lock (sync)
            {
                if (!connected)
                    return false;
                try
                {
                    NetworkFraming.Write(tcp.GetStream(), msgType, message);
                    return true;
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return false;
                }
            }
        }

        public void Disconnect()
        {
            lock (sync)
            {
                generation++;
                connected = false;
                tcp?.Close();
                tcp = null;
            }
        }

        // Hands the queued frames of the current link to their handlers, in order.
        void Deliver()
        {
            while (inbox.TryDequeue(out (int gen, NetworkMessage msg) item))
            {
                if (item.gen != generation)
                    continue;
                if (item.msg == null)
                {
                    // The link's end closes it without calling any handler, whereas UNET hands a
                    // MsgType.Disconnect message to its registered handler, so a script here sees
                    // the loss only through isConnected.
                    Disconnect();
                    continue;
                }
                if (handlers.TryGetValue(item.msg.msgType, out NetworkMessageDelegate handler))
                {
                    try
                    {
                        handler(item.msg);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex);
                    }
                }
            }
        }

        internal static void DeliverAll()
        {
            List<NetworkClient> all;
            lock (clients)
                all = new List<NetworkClient>(clients);
            all.ForEach(c => c.Deliver());
        }

        internal static void CloseAll()
        {
            lock (clients)
            {
                clients.ForEach(c => c.Disconnect());
                clients.Clear();
            }
        }
    }
}
