using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the start joins it: the example's scene, servers played by the GameServer stand-in
// over loopback, frames and input through the engine stand-in's host API.
public sealed class Game : IDisposable
{
    public const string Hello = "send HelloClient mBoolMessage message=true\nexpect HelloServer mPlayerLogin\n";
    public const string RoomHello = "send HelloClientImRoomServer mIntMessage message=7\nexpect HelloRoomServer mPlayerLogin\n";
    public const string StartMap1 = "send StartGame mIntMessage message=1\n";
    // The local player (connection 7) faces +z at z=-10, the other one faces it from z=10.
    public static readonly string Players = Spawn(0, 7, "0,0.5,-10", 1, "wizard") + Spawn(0, 8, "0,0.5,10", 2, "merlin", rot: "0,1,0,0");

    public readonly GameObject Camera;
    public readonly MainClient Client;
    public readonly PlayerControll Control;
    public readonly ScriptServer Main, Room;

    public Game(string main = null, string room = null)
    {
        MainClient.GameObjectCollections.Clear();
        MainClient.messageCount = 0;
        MainClient.IsConnectedToMS = MainClient.InParty = false;
        PlayerControll.NewSpellCast = null;
        PlayerControll.IsLife = true;
        Player.IsStun = false;
        Player.Friends.Clear();
        MainMenu.Login = "wizard";
        MainMenu.Password = "secret";
        MainMenu.ServerMessage = MainMenu.VictoryServerMessage = MainMenu.VictoryServerMessageint = string.Empty;
        MainMenu.CurrentBackGround = null;
        MainMenu.MessageCollection.Clear();
        MainMenu.MessageCount = 0;
        MainMenu.SetGameSost(0, 0, 0, 0);

        Camera = GameScene.Build();
        Client = Camera.GetComponent<MainClient>();
        Control = Camera.GetComponent<PlayerControll>();
        if (room != null)
            Room = Serve(room);
        if (main != null)
            Main = Serve(main.Replace("$ROOM", Room?.Port.ToString()));
        MainClient.ConnectIP = "127.0.0.1";
        MainClient.ConnectPort = Main?.Port ?? 1;
        Frame();
    }

    public static string Profile(int type = 0, string message = "", int company = 7) =>
        $"send TransferPlayer mPlayer ConnectionId=1 Login=wizard lvl=3 point=1 exp=120 intell=5 wisdom=6 str=7 gold=250 dressId=101 staffId=201 kristal=2 CompanyLvl={company} " +
        $"Spells=\"FireArrow|HealSpell\" DressItems=\"101|102|\" StaffItems=201 CurrentPlayerSpells=\"FireArrow|HealSpell|TeleportSpell|0|FireStorm\" ConnectionMessage=\"{message}\" ConnectionType={type}\n";

    public static string Spawn(int prefab, int conn, string pos, int id, string name = "", int tracking = 0, string rot = "0,0,0,1") =>
        $"send NetworkInstanite mSpawn prefubNum={prefab} connectionId={conn} position={pos} rotation={rot} id={id} name=\"{name}\" trackingId={tracking}\n";

    static ScriptServer Serve(string script)
    {
        ScriptServer server = new ScriptServer(0, script, TextWriter.Null);
        server.Start();
        return server;
    }

    public void Frame(float deltaTime = 0.02f, Vector2? click = null) => Host.Frame(deltaTime, click);

    // Game time: frames of 0.02 s, the first one with the click.
    public void Run(float seconds, Vector2? click = null)
    {
        Frame(0.02f, click);
        for (int i = 1; i < Math.Round(seconds / 0.02f); i++)
            Frame();
    }

    // Frames that stop game time while the network catches up.
    public void Wait(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
            Frame(0);
            Thread.Sleep(2);
        }
    }

    // Waits until the server has played its script and the client has taken it in.
    public void Sync(ScriptServer server)
    {
        Wait(() => server.ScriptDone);
        Stopwatch clock = Stopwatch.StartNew();
        Wait(() => clock.ElapsedMilliseconds > 150);
    }

    public static T[] Sent<T>(ScriptServer server, string name) => server.Received.Where(r => r.Name == name).Select(r => r.Message).Cast<T>().ToArray();

    public static bool Shows(string text) => Host.LastGui.Any(g => g.Text == text);

    public static bool ShowsTexture(string name) => Host.LastGui.Any(g => g.Texture == name);

    // Clicks the middle of the last frame's control with this text.
    public void Click(string text)
    {
        Rect r = Host.LastGui.Last(g => g.Text == text).Rect;
        Frame(0, new Vector2(r.x + r.width / 2, r.y + r.height / 2));
    }

    public void LogIn(Func<bool> until = null)
    {
        Click("Login");
        if (until == null)
            Sync(Main);
        else
            Wait(until);
    }

    // Focuses the first field of this kind and types into it.
    public void Type(string field, string text)
    {
        Rect r = Host.LastGui.First(g => g.Kind == field).Rect;
        Frame(0, new Vector2(r.x + 1, r.y + 1));
        Host.Frame(0, null, text);
    }

    // Connects to the room server as the Game-found dialog's Ok does.
    public void JoinRoom(Func<bool> until = null)
    {
        MainClient.ClientRS.Connect("127.0.0.1", Room.Port);
        if (until == null)
            Sync(Room);
        else
            Wait(until);
    }

    public static NetworkGameObject Obj(int id) => MainClient.GameObjectCollections.FirstOrDefault(o => o.Id == id);

    public void Dispose() => Host.Reset(1000, 600);
}
