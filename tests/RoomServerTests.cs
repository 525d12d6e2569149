/*
 * Covers each room-server message with a scripted room conversation joined from the menu. Spawns,
 * starts, moves, corrections, HP and MP, destruction, impacts, spectating and leaving are each
 * checked against the NetworkGameObject list in MainClient, the scene objects Host holds, and the
 * camera and PlayerControll state. Several tests depend on MainClient.messageCount keeping the
 * newest MessageId, because stale corrections are then ignored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 13 to 21: the room server's messages.
public class RoomServerTests
{
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    // Job 13.
    [Fact]
    public void JoiningStoresTheConnectionIdAndAnswersHelloRoomServer()
    {
        using Game game = new Game(room: Game.RoomHello);
        game.JoinRoom();
        // RoomHello hands out connection 7, which marks objects as the local player's.
        Assert.Equal(7, MainClient.RSMyConnectionId);
        mPlayerLogin hello = Game.Sent<mPlayerLogin>(game.Room, "HelloRoomServer")[0];
        Assert.Equal(("wizard", "secret", "1.0"), (hello.Login, hello.Password, hello.GameVersion));
    }

    // Job 14: a spell follows the object it tracks when that one is found.
    [Fact]
    public void SpawnedObjectsAreTrackedAndFollowTheirTarget()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.Spawn(1, 7, "3,0,0", 3, tracking: 1) + Game.Spawn(1, 7, "4,0,0", 4, tracking: 99));
        // Spell 3 tracks object 1, which exists, while spell 4 tracks object 99, which does not
        // and so leaves TrackingObj null.
        game.JoinRoom();
        NetworkGameObject player = Game.Obj(1), spell = Game.Obj(3);
        Assert.Equal((7, 0, "wizard", V(0, 0.5f, -10), V(0, 0.5f, -10)), (player.ConnectionId, player.TypeNum, player.Name, player.NewPos, player.NewCorrectPos));
        // The other player arrives turned 180 degrees about the vertical axis.
        Assert.Equal(new Quaternion(0, 1, 0, 0), Game.Obj(2).Obj.transform.rotation);
        Assert.Equal(player.Obj, spell.Obj.GetComponent<Tracking>().TrackingObj);
        Assert.Null(Game.Obj(4).Obj.GetComponent<Tracking>().TrackingObj);
        Assert.Equal(5, spell.Speed);
        game.Run(0.1f);
        // After 0.1 s the tracked spell sits exactly on its target.
        Assert.Equal(player.Obj.transform.position, spell.Obj.transform.position);
    }

    // Job 15.
    [Fact]
    public void StartGameSetsUpMapMusicPlayersAndCamera()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + "send StartGame mIntMessage message=2\n");
        game.JoinRoom();
        // StartGame 2 activates Map2 alone and plays Clip2.
        Assert.Equal((false, true, false), (game.Client.Map1.activeSelf, game.Client.Map2.activeSelf, game.Client.Map3.activeSelf));
        Assert.Equal("Clip2", game.Client.Audio.playing.name);
        GameObject local = Game.Obj(1).Obj;
        Assert.Equal(("wizard", "merlin"), (local.GetComponent<TextMesh>().text, Game.Obj(2).Obj.GetComponent<TextMesh>().text));
        Assert.Equal(("Idle2", 1.7f), (Game.Obj(2).Animation, Game.Obj(2).Animate["Run"].speed));
        Assert.Equal((local, game.Camera.GetComponent<Camera>()), (PlayerControll.PlayerObject, PlayerControll.PalyerCamera));
        Assert.True(game.Control.enabled && !game.Camera.GetComponent<MainMenu>().enabled);
        // The camera is placed 2.1 above and 7 behind the local player at (0, 0.5, −10).
        Assert.Equal(V(0, 2.6f, -17), game.Camera.transform.position);
        Assert.Equal(8, game.Control.GameLair.layer);
        Assert.Equal(3, game.Control.TimerOfStart);
    }

    // Job 16: players glide to the new place and run until they arrive; spells turn and speed up.
    [Fact]
    public void PositionRotationMovesPlayersAndSpells()
    {
        Quaternion turn = Quaternion.AngleAxis(90, Vector3.up);
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.Spawn(1, 7, "0,0,0", 3) + "send StartGame mIntMessage message=1\nwait 0.2\n" +
            "send SendPositionRotation mPositionRotation id=1 pos=0,0.5,-9 rot=0,0.7071068,0,0.7071068 MessageId=5\n" +
            "send SendPositionRotation mPositionRotation id=3 pos=0,0,1 rot=0,0.7071068,0,0.7071068 MessageId=4\n");
        game.JoinRoom();
        NetworkGameObject player = Game.Obj(1), spell = Game.Obj(3);
        // The player starts running toward z −9. messageCount stays 5 even though the spell's
        // later message carries MessageId 4, and that message is still applied to the spell.
        Assert.Equal((V(0, 0.5f, -9), "Run", 5), (player.NewPos, player.Animate.playing, MainClient.messageCount));
        Assert.True(spell.Obj.transform.rotation == turn);
        // The spell's speed becomes 6, both on SpellMove and on its entry.
        Assert.Equal((6f, 6f, V(0, 0, 1)), (spell.Obj.GetComponent<SpellMove>().SpellSpeed, spell.Speed, spell.NewCorrectPos));
        game.Run(0.1f);
        // Moving at 5 per second from −10, the player reaches z −9.5 after 0.1 s and arrives by
        // 0.3 s, then switches to Idle2.
        Assert.Equal(-9.5f, player.Obj.transform.position.z, 3);
        Assert.NotEqual(Quaternion.identity, player.Obj.transform.rotation);
        game.Run(0.2f);
        Assert.Equal((V(0, 0.5f, -9), "Idle2"), (player.Obj.transform.position, player.Animate.playing));
    }

    // Job 16: corrections spread a small gap, snap a large one (a spell's Speed widens it), and
    // yield to newer moves and teleports.
    [Fact]
    public void CorrectionsSpreadSnapAndKeepOrder()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.Spawn(1, 7, "0,0,0", 3) + "wait 0.2\n" +
            "send SendCorrectPosition mObjectsSost messageId=2 message=\"1:0,0.5,-9.8:0,0,0,1;2:0,0.5,12:0,0,0,1;3:0,0,2:0,0,0,1\"\n" +
            "send SendCorrectPosition mObjectsSost messageId=1 message=\"2:0,0.5,0:0,0,0,1\"\n" +
            "send Teleport mPositionRotation id=1 pos=5,0.5,5 rot=0,0,0,1 MessageId=10\n" +
            "send SendCorrectPosition mObjectsSost messageId=8 message=\"1:0,0.5,0:0,0,0,1\"\n");
        game.JoinRoom();
        NetworkGameObject player = Game.Obj(1), other = Game.Obj(2), spell = Game.Obj(3);
        // A gap of 0.2 on the player is spread out as a direction and a speed, and is not jumped.
        Assert.True(player.Dirrection == V(0, 0, 1));
        Assert.Equal(0.2f, player.CorrectSpeed, 4);
        // The Teleport (MessageId 10) sets the position and both targets, and the correction with
        // messageId 8 that follows it is ignored.
        Assert.Equal((V(5, 0.5f, 5), V(5, 0.5f, 5), V(5, 0.5f, 5)), (player.Obj.transform.position, player.NewPos, player.NewCorrectPos));
        // The other player's larger gap is snapped straight to z 12 with no correction speed. The
        // later correction with messageId 1 is older than 2 and is ignored.
        Assert.Equal((V(0, 0.5f, 12), 0f), (other.Obj.transform.position, other.CorrectSpeed));
        Assert.Equal((V(0, 0, 0), V(0, 0, 1), 2f), (spell.Obj.transform.position, spell.Dirrection, spell.CorrectSpeed));
        Assert.Equal(10, MainClient.messageCount);
        game.Run(0.1f);
        // The spell keeps a gap of 2 as a correction because its Speed widens the limit. Over 0.1
        // s it moves 5 × 0.1 + 2 × 0.1 = 0.7.
        Assert.Equal(0.7f, spell.Obj.transform.position.z, 3);
    }

    // Job 17.
    [Fact]
    public void HpAndMpAreClampedAtZero()
    {
        using Game game = new Game(room: Game.RoomHello + "send SendHPMP mDoubleInt message1=-5 message2=-1\n");
        game.JoinRoom();
        // Negative HP and MP from the server are stored as 0.
        Assert.Equal((0, 0), (Player.HP, Player.MP));
    }

    // Job 18: with a second object and an effect, then neither.
    [Fact]
    public void DestroyObjectRemovesOneOrTwoAndSpawnsTheEffect()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.Spawn(1, 7, "0,0,0", 3, rot: "0,0,0.7071068,0.7071068") + Game.Spawn(1, 8, "1,0,0", 4) + Game.Spawn(1, 8, "2,0,0", 5) +
            "send DestroyObject mDestroyObj id1=3 id2=4 prefuNnum=4 pos=1,0,1\nsend DestroyObject mDestroyObj id1=5 id2=-1 prefuNnum=-1 pos=0,0,0\n");
        // The first destroy removes objects 3 and 4 and spawns prefab 4 at the given point with
        // object 3's rotation. The second removes only object 5, with no effect.
        game.JoinRoom();
        Assert.Equal(new[] { 1, 2 }, MainClient.GameObjectCollections.Select(o => o.Id));
        Assert.DoesNotContain(Host.ActiveObjects, o => o.name == "Spell(Clone)");
        GameObject effect = Host.ActiveObjects.Single(o => o.name == "Lightning(Clone)");
        Assert.Equal((V(1, 0, 1), new Quaternion(0, 0, 0.7071068f, 0.7071068f)), (effect.transform.position, effect.transform.rotation));
    }

    // Job 18: ContrSpell keeps the players and the named spell; DestroyPlObj takes all of one owner.
    [Fact]
    public void ContrSpellAndDestroyPlObjRemoveTheRightObjects()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.Spawn(1, 7, "0,0,0", 3) + Game.Spawn(1, 8, "1,0,0", 4) + Game.Spawn(1, 8, "2,0,0", 5) +
            "send ContrSpell mIntMessage message=4\nwait 0.3\nsend DestroyPlObj mIntMessage message=8\n");
        // ContrSpell 4 removes spell objects other than 4, and the players stay. The test waits
        // until the list is 1, 2, 4.
        game.JoinRoom(() => MainClient.GameObjectCollections.Select(o => o.Id).SequenceEqual(new[] { 1, 2, 4 }));
        game.Frame(0);
        Assert.Equal(3, Host.ActiveObjects.Count(o => o.name.EndsWith("(Clone)")));
        game.Sync(game.Room);
        // DestroyPlObj 8 removes everything connection 8 owns, both the second player and spell 4.
        Assert.Equal(new[] { 1 }, MainClient.GameObjectCollections.Select(o => o.Id));
        Assert.Single(Host.ActiveObjects, o => o.name.EndsWith("(Clone)"));
    }

    // Job 19: a stun on the local player stops it and swallows clicks for two seconds.
    [Fact]
    public void StunBlocksClicksForTwoSeconds()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.StartMap1 + "expect SendPosition mPosition\n" +
            "send SendPositionRotation mPositionRotation id=1 pos=0,0.5,-5 rot=0,0,0,1 MessageId=1\nsend MagicImpact mDoubleInt message1=1 message2=1\nexpect SendPosition mPosition\n");
        game.JoinRoom(() => game.Control.enabled);
        game.Run(3.1f);
        // The first click is sent. Then stun impact 1 stops the player where it stands and shows
        // the stun banner.
        game.Frame(0.02f, new Vector2(500, 450));
        game.Wait(() => Player.IsStun);
        NetworkGameObject player = Game.Obj(1);
        Assert.Equal((player.Obj.transform.position, "Idle2"), (player.NewPos, player.Animate.playing));
        Assert.Equal(game.Control.StunText, game.Control.BuffText);
        // Clicks during the first 1.9 s are swallowed. After 2.1 s in all, a click sends the
        // second SendPosition.
        game.Run(1.9f, new Vector2(500, 450));
        Assert.True(Player.IsStun);
        game.Run(0.2f);
        game.Frame(0.02f, new Vector2(500, 450));
        game.Wait(() => game.Room.ScriptDone);
        Assert.Equal(2, game.Room.Received.Count(r => r.Name == "SendPosition"));
    }

    // Job 19: the banners of the other impacts.
    [Theory]
    [InlineData(2, "CourseText")]
    [InlineData(4, "HealText")]
    [InlineData(5, "MeanText")]
    public void ImpactShowsItsBanner(int impact, string banner)
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.StartMap1 + $"expect SendPosition mPosition\nsend MagicImpact mDoubleInt message1=0 message2={impact}\n");
        game.JoinRoom(() => game.Control.enabled);
        game.Run(3.1f);
        game.Frame(0.02f, new Vector2(500, 450));
        // The impact banner appears once TimerOfWriteBuff is set and is gone after about 2 s.
        game.Wait(() => game.Control.TimerOfWriteBuff > 0);
        game.Frame();
        Assert.True(Game.ShowsTexture(banner));
        game.Run(2.1f);
        Assert.False(Game.ShowsTexture(banner));
    }

    // Job 20.
    [Fact]
    public void DeadPlayerWatchesAPartyMember()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.StartMap1 + "send ViewToPartyMember mIntMessage message=2\n");
        game.JoinRoom();
        // Spectating moves PlayerObject to object 2 and marks the local player as dead, and no HUD
        // is drawn after the countdown.
        Assert.Equal((Game.Obj(2).Obj, false), (PlayerControll.PlayerObject, PlayerControll.IsLife));
        game.Run(3.1f);
        Assert.Empty(Host.LastGui);
    }

    // Job 21.
    [Fact]
    public void LeavingTheRoomReturnsToTheMenu()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Players + Game.StartMap1 + "wait 0.2\nsend DisconnectFormRS mIntMessage message=0\n");
        game.JoinRoom();
        game.Frame();
        // Leaving the room turns the menu back on, removes all networked objects, restores the
        // menu music and closes the room link.
        Assert.True(game.Camera.GetComponent<MainMenu>().enabled && !game.Control.enabled);
        Assert.Empty(MainClient.GameObjectCollections);
        Assert.DoesNotContain(Host.ActiveObjects, o => o.name == "Player(Clone)");
        Assert.Equal("Main", game.Client.Audio.playing.name);
        Assert.False(MainClient.ClientRS.isConnected);
        Assert.True(Game.Shows("Login"));
    }
}
