/*
 * Plays whole matches: a helper logs in with the profile, joins a room whose script lists the
 * players and starts map 1, and returns once PlayerControll is enabled. Each test then feeds
 * frames with a mouse position at a screen point, runs game time and checks several things: the
 * messages the room server recorded, the static spell selection in PlayerControll, the GUI calls
 * Host recorded in LastGui, the motion of effect objects, and the agreement of the catalogues with
 * the language tables.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 22 to 26: the match under PlayerControll, the effects and the game's data.
public class MatchTests
{
    /// <summary>
    /// GUI points in a 1000 by 600 screen: Floor lands on the ground and Sky hits nothing.
    /// </summary>
    static readonly Vector2 Floor = new Vector2(500, 450), Sky = new Vector2(500, 10);
    // Spell cells: 0 FireArrow (directed), 1 HealSpell (undirected, cooldown 15), 4 FireStorm (mana 60).
    static readonly Vector2 FireArrow = new Vector2(50, 75), Heal = new Vector2(50, 189), FireStorm = new Vector2(50, 531);

    // Logs in with the profile and starts a match with this room script after the start.
    static Game Match(string room)
    {
        Game game = new Game(Game.Hello + Game.Profile(), Game.RoomHello + Game.Players + Game.StartMap1 + room);
        game.LogIn();
        // JoinRoom returns only once PlayerControll has been switched on by the start message.
        game.JoinRoom(() => game.Control.enabled);
        return game;
    }

    // Job 22.
    [Fact]
    public void ClickOnTheFloorSendsThePointAtThePlayersHeight()
    {
        using Game game = Match("expect SendPosition mPosition\n");
        // Running 3.1 s first lets the 3-second start countdown finish, because clicks during it
        // are not acted on.
        game.Run(3.1f);
        game.Frame(0.02f, Floor);
        game.Wait(() => game.Room.ScriptDone);
        mPosition sent = Game.Sent<mPosition>(game.Room, "SendPosition")[0];
        // The clicked point is sent with the player's height 0.5 in place of the ground height,
        // for object id 0.
        Assert.Equal((0, 0f, 0.5f), (sent.id, sent.pos.x, sent.pos.y));
        Assert.InRange(sent.pos.z, -13.5f, -13.3f);
    }

    // Job 23: undirected at once, directed after the aim; mana, cooldown, deselect and a missed aim.
    [Fact]
    public void CastingSpellsFollowsManaCooldownAndSelection()
    {
        using Game game = Match("expect CreateObjRequest mCreateObjRequest\nexpect SendPosition mPosition\nsend SendHPMP mDoubleInt message1=90 message2=30\nexpect CreateObjRequest mCreateObjRequest\n");
        // The first Heal click casts at once, since Heal is undirected. The second click falls
        // within its 15-second cooldown and sends nothing.
        game.Run(3.1f);
        game.Frame(0.02f, Heal);
        game.Frame(0.02f, Heal);
        game.Frame(0.02f, Floor);
        // The server lowers MP to 30, which is below FireStorm's cost of 60, so the FireStorm
        // click selects nothing.
        game.Wait(() => Player.MP == 30);
        mCreateObjRequest heal = Game.Sent<mCreateObjRequest>(game.Room, "CreateObjRequest")[0];
        Assert.Equal((1, false, Vector3.zero), (heal.id, heal.isDirected, heal.pos));
        game.Frame(0.02f, FireStorm);
        Assert.Null(PlayerControll.NewSpellCast);
        game.Frame(0.02f, FireArrow);
        Assert.Equal(0, PlayerControll.NewSpellCast.Id);
        // Clicking the selected cell again deselects it. After reselecting, a click on Sky misses
        // and keeps the selection, and only the Floor click casts.
        game.Frame(0.02f, FireArrow);
        Assert.Null(PlayerControll.NewSpellCast);
        game.Frame(0.02f, FireArrow);
        game.Frame(0.02f, Sky);
        Assert.Equal(0, PlayerControll.NewSpellCast.Id);
        game.Frame(0.02f, Floor);
        game.Wait(() => game.Room.ScriptDone);
        game.Sync(game.Room);
        mCreateObjRequest[] sent = Game.Sent<mCreateObjRequest>(game.Room, "CreateObjRequest");
        Assert.Equal(2, sent.Length);
        // The directed cast carries the aimed point at the player's height 0.5, and casting clears
        // the selection.
        Assert.Equal((0, true, 0.5f), (sent[1].id, sent[1].isDirected, sent[1].pos.y));
        Assert.Null(PlayerControll.NewSpellCast);
    }

    // Job 19: the cooldown impact makes every spell ready again.
    [Fact]
    public void CooldownImpactResetsSpellCooldowns()
    {
        using Game game = Match("expect CreateObjRequest mCreateObjRequest\nsend MagicImpact mDoubleInt message1=0 message2=3\n");
        game.Run(3.1f);
        game.Frame(0.02f, Heal);
        Spell heal = Player.PlayerSpellBook[1].Spell;
        // Casting starts the cooldown below its full value, and impact 3 from the server refills
        // it and shows the cooldown banner.
        Assert.True(heal.CurrentCooldown < heal.Cooldown);
        game.Wait(() => heal.CurrentCooldown == heal.Cooldown);
        Assert.Equal(game.Control.CooldownText, game.Control.BuffText);
    }

    // Job 24: countdown, bars, cells with cooldown cover and seconds, overlays and banner.
    [Fact]
    public void HudShowsCountdownBarsCellsAndOverlays()
    {
        using Game game = Match("send SendHPMP mDoubleInt message1=45 message2=50\n");
        game.Sync(game.Room);
        game.Frame(0.02f);
        // The countdown shows tex3, tex2 and tex1, one each second.
        Assert.True(Game.ShowsTexture("tex3"));
        game.Run(1);
        Assert.True(Game.ShowsTexture("tex2"));
        game.Run(1);
        Assert.True(Game.ShowsTexture("tex1"));
        game.Run(1);
        Dictionary<string, Rect> drawn = Host.LastGui.Where(g => g.Texture != null).GroupBy(g => g.Texture).ToDictionary(g => g.Key, g => g.Last().Rect);
        // The bars are 180 wide at full value and scale by current over max: 45 of 90 HP gives 90,
        // and 50 of 70 MP gives 128.57.
        Assert.Equal(90f, drawn["HPTexture"].width, 0.01f);
        Assert.Equal(128.57f, drawn["MPTexture"].width, 0.01f);
        // FireStorm's cell is covered with SpellError because 50 MP is less than its cost of 60.
        Assert.Equal(SpellBook.SpellsRects[4], drawn["SpellError"]);
        Assert.True(Game.ShowsTexture("FireArrowTx") && Game.ShowsTexture("TeleportSpellTx"));

        game.Frame(0.02f, Heal);
        game.Run(1);
        Rect cell = SpellBook.SpellsRects[1];
        // After 1.02 s of Heal's 15-second cooldown, the label shows the seconds left rounded up
        // (13.98 becomes "14"). The cover shrinks in step from full height by (height − 10) / 15
        // for each second.
        Assert.Contains(Host.LastGui, g => g.Kind == "Label" && g.Rect.Equals(cell) && g.Text == "14");
        float cover = Host.LastGui.Single(g => g.Kind == "Box" && g.Rect.y == cell.y).Rect.height;
        Assert.Equal(cell.height - 1.02f * (cell.height - 10) / 15, cover, 2);
        game.Frame(0.02f, FireArrow);
        // The selected directed spell's cell is framed with SpellOk.
        Assert.Equal(SpellBook.SpellsRects[0], Host.LastGui.Single(g => g.Texture == "SpellOk").Rect);
    }

    // Job 25: blindness covers the screen for all but its owner; the motion scripts move their objects.
    [Fact]
    public void EffectsBlindAndMove()
    {
        using Game game = new Game(room: Game.RoomHello + Game.Spawn(2, 7, "0,0,0", 1) + Game.Spawn(2, 8, "0,0,0", 2) +
            Game.Spawn(1, 8, "0,0,0", 3) + Game.Spawn(3, 8, "0,0,0", 4) + Game.Spawn(4, 8, "0,0,0", 5) + Game.Spawn(5, 8, "0,0,0", 6));
        // Spawns two blindness objects owned by the local connection 7 and by 8, and four motion
        // effects owned by 8.
        game.JoinRoom();
        game.Frame(0);
        // Only one full-screen blindness overlay is drawn, the one for the object the local player
        // does not own.
        Assert.Single(Host.LastGui, g => g.Texture == "Blindnes" && g.Rect.Equals(new Rect(0, 0, 1000, 600)));
        game.Run(0.1f);
        // Over 0.1 s, prefab 1 moves 0.5 and prefab 3 moves 0.6 along z, while prefab 4 turns to
        // 250 degrees about the forward axis.
        Assert.Equal(0.5f, Game.Obj(3).Obj.transform.position.z, 0.01f);
        Assert.Equal(0.6f, Game.Obj(4).Obj.transform.position.z, 0.01f);
        Assert.True(Game.Obj(5).Obj.transform.rotation == Quaternion.AngleAxis(250, Vector3.forward));
        float outward = Game.Obj(6).Obj.transform.position.x;
        game.Run(0.1f);
        Assert.InRange(outward, 0.09f, 0.13f);
        // Prefab 5 first moves outward to about 0.1 and then moves back toward its start.
        Assert.True(Game.Obj(6).Obj.transform.position.x < outward);
    }

    // Job 26: the catalogues and the language tables, filled once more by a scene reload.
    [Fact]
    public void CataloguesAndLanguageTablesAgree()
    {
        // A first Game is built and disposed so that the tables are filled a second time, and the
        // checks below then run on the refilled tables.
        new Game().Dispose();
        using Game game = new Game();
        List<string> keys = AllDictionarys.EngDictionary.Keys.ToList();
        // Both language tables hold the same keys, and key "0" is each language's own button
        // label.
        Assert.Equal(keys.OrderBy(k => k), AllDictionarys.RuDictionary.Keys.OrderBy(k => k));
        Assert.Equal(("Eng", "Ru"), (AllDictionarys.EngDictionary["0"], AllDictionarys.RuDictionary["0"]));

        Assert.Equal(Enumerable.Range(101, 10), DressCollection.CloakCollection.Select(d => d.id));
        Assert.Equal(Enumerable.Range(201, 10), DressCollection.StaffsCollection.Select(d => d.id));
        Assert.All(DressCollection.CloakCollection.Concat(DressCollection.StaffsCollection), d => Assert.Contains(d.name, keys));

        List<Spell> book = SpellBook.MainBook;
        // The spell names are the 18 keys that follow FireArrow in table order, and their ids run
        // from 1 to 18.
        Assert.Equal(keys.Skip(keys.IndexOf("FireArrow")).Take(18), book.Select(s => s.Name));
        Assert.Equal(Enumerable.Range(1, 18), book.Select(s => s.Id));
        Assert.Equal(new[] { "CleanSpell", "PowerShield", "HealSpell", "MirorShield", "ContrSpell", "Blindness", "GlobeOfInvulnerability" }, book.Where(s => !s.IsDirected).Select(s => s.Name));
        Assert.Equal(9, book.Single(s => s.Name == "TeleportSpell").Id);
        // Every spell cell lies inside the left or the right 100-pixel strip of the 1000-wide
        // screen.
        Assert.All(SpellBook.SpellsRects, r => Assert.True(r.x >= 0 && r.x + r.width <= 100 || r.x >= 900 && r.x + r.width <= 1000));
    }
}
