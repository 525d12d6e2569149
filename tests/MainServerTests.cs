/*
 * Drives the client through a Game harness whose main-server and room-server scripts send
 * messages, wait, expect a reply from the client or close the link. A test logs in or clicks, lets
 * frames run, and then checks three things: static state on MainMenu, GameSost, Player and
 * MainClient; what the GUI drew, through Game.Shows; and what each scripted server recorded,
 * through Game.Sent. The client state the asserts read is static, so every test holds its own Game
 * in a using block and reads results only while that Game is alive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 12: the main server's messages, the menu view and what it sends back.
public class MainServerTests
{
    // Job 1, through the login form.
    [Fact]
    public void RegistrationFromTheFormSendsHelloServerAndResetsLoginType()
    {
        using Game game = new Game(Game.Hello);
        // Login and Password are static, so they are emptied first and the fields then hold only
        // what is typed below.
        MainMenu.Login = MainMenu.Password = "";
        // One frame is drawn first so the named text fields exist for Type to find.
        game.Frame();
        game.Type("TextField", "merlin");
        game.Type("PasswordField", "s3cret");
        // The six-character password is drawn as six asterisks, never as the typed text.
        Assert.True(Game.Shows("******"));
        game.Click("Registration");
        // Sending happens asynchronously, so the test polls until the scripted server has recorded
        // at least one HelloServer.
        game.Wait(() => Game.Sent<mPlayerLogin>(game.Main, "HelloServer").Any());

        mPlayerLogin login = Game.Sent<mPlayerLogin>(game.Main, "HelloServer")[0];
        // Registration travels as LoginType 1 together with the game version.
        Assert.Equal(("merlin", "s3cret", 1, "1.0"), (login.Login, login.Password, login.LoginType, login.GameVersion));
        // Once the request has gone out, LoginType drops back to 0, so a later press of Login is
        // an ordinary login.
        game.Wait(() => MainMenu.LoginType == 0);
    }

    /// <summary>
    /// The script waits 0.2 s after HelloClient false so that a reply, if any were sent, would be
    /// recorded; Received staying empty shows that none was sent.
    /// </summary>
    [Fact]
    public void HelloClientFalseSendsNothing()
    {
        using Game game = new Game("send HelloClient mBoolMessage message=false\nwait 0.2\n");
        game.LogIn();
        Assert.True(MainClient.IsConnectedToMS);
        Assert.Empty(game.Main.Received);
    }

    // Job 2.
    [Fact]
    public void ProfileFillsPlayerAndShowsIt()
    {
        using Game game = new Game(Game.Hello + Game.Profile());
        // Game.Profile feeds one player record into the Player statics and the menu.
        game.LogIn();

        Assert.Equal((3, 120, 250, 2, 7), (Player.lvl, Player.exp, Player.gold, Player.kristal, Player.CompanyLvl));
        Assert.Equal((101, 201), (Player.Cloack.id, Player.Staff.id));
        // HP: str 7 and con 1 + 1; MP: wisdom 6 and mean 0 + 1.
        Assert.Equal((90, 70, 90, 70), (Player.HP, Player.MP, Player.MaxHP, Player.MaxMP));
        // The item and spell lists arrive as pipe-separated id strings and are split into arrays
        // in their original order.
        Assert.Equal(new[] { 101, 102 }, Player.dress);
        Assert.Equal(new[] { 201 }, Player.staffs);
        Assert.Equal(new[] { "FireArrow", "HealSpell" }, Player.Spells.Select(s => s.Name));
        // The book always has five cells: cell 3 here is empty, and cell 4 holds FireStorm with
        // the rectangle at the same index in SpellsRects.
        Assert.Equal(5, Player.PlayerSpellBook.Count);
        Assert.False(Player.PlayerSpellBook[3].IsHaveSpell);
        Assert.Equal(("FireStorm", SpellBook.SpellsRects[4]), (Player.PlayerSpellBook[4].Spell.Name, Player.PlayerSpellBook[4].SpellRect));
        Assert.Equal(new[] { 3, 0, 0, 1, 0 }, Player.Schools.Select(s => s.Value));
        // The menu's company level is derived from Player.CompanyLvl and is not a copy of it. Here
        // 7 gives 1, and MatchOutcome shows that 4 gives 0 and 15 gives 2.
        Assert.Equal(1, MainMenu.CompanyLvl);
        game.Frame();
        Assert.True(Game.Shows("Level: 3") && Game.Shows("Сompany: 1"));
    }

    // Job 3: the screen depends on the reason; the link is dropped.
    [Theory]
    [InlineData("ThisAccountIsNotExist", 20, 0, "Account is not found")]
    [InlineData("PasswordIsNotCorrect", 20, 1, "Password is not correct")]
    [InlineData("RegistrationSuccess", 0, 0, "Registration is successful")]
    public void LoginRefused(string reason, int screen, int back, string shown)
    {
        using Game game = new Game(Game.Hello + $"send LoginRegistrationFailed mStringMessage message={reason}\n");
        game.LogIn();
        // CSost 20 is the message screen and TmpDSost is where its Ok goes back to.
        // RegistrationSuccess instead stays on screen 0 with the reason still stored.
        Assert.Equal((0, screen, back, reason), (GameSost.DSost, GameSost.CSost, MainMenu.TmpDSost, MainMenu.ServerMessage));
        // Both the socket flag and the logged-in flag must drop, whatever the reason was.
        Assert.False(MainClient.Client.isConnected || MainClient.IsConnectedToMS);
        game.Frame();
        Assert.True(Game.Shows(shown));
    }

    // Job 4.
    [Fact]
    public void ServerMessageOkReturnsToWhereThePlayerWas()
    {
        using Game game = new Game(Game.Hello + "send StartSearch mBoolMessage message=true\nsend SendMessage mStringMessage message=\"Hello all\"\n");
        game.LogIn();
        game.Frame();
        // StartSearch had moved the menu to 50; the chat text then switches it to 20 and keeps 50
        // to return to.
        Assert.Equal(20, GameSost.CSost);
        Assert.True(Game.Shows("Hello all"));
        game.Click("Ok");
        Assert.Equal(50, GameSost.CSost);
    }

    // Job 5.
    [Fact]
    public void ServerShutdownClearsTheSessionAndDisconnects()
    {
        using Game game = new Game(Game.Hello + "send SendFriendsOnline mStringMessage message=merlin\nsend SendMessageToClient mSendMessage player=merlin message=hi\nsend DisconnectPlayer mStringMessage message=ServerShutdown\n");
        game.LogIn();
        // A shutdown lands on the message screen and also clears the chat, the unread count and
        // the friend list.
        Assert.Equal(("ServerShutdown", 20), (MainMenu.ServerMessage, GameSost.CSost));
        Assert.Empty(MainMenu.MessageCollection);
        Assert.Equal(0, MainMenu.MessageCount);
        Assert.Empty(Player.Friends);
        Assert.False(MainClient.Client.isConnected);
    }

    /// <summary>
    /// A link that closes without any message still lands on screen 20, but Ok goes back to 0 and
    /// not to the search screen 50 the player was on.
    /// </summary>
    [Fact]
    public void DroppedMainServerLinkShowsConnectionIsBroken()
    {
        using Game game = new Game(Game.Hello + "send StartSearch mBoolMessage message=true\nclose\n");
        game.LogIn();
        game.Frame();
        Assert.Equal(("Connection is broken", 20, 0), (MainMenu.ServerMessage, GameSost.CSost, MainMenu.TmpCSost));
        Assert.False(MainClient.IsConnectedToMS);
    }

    // Job 6.
    [Fact]
    public void Top10AndNewsSkipEmptyEntries()
    {
        using Game game = new Game(Game.Hello + "send SendTop10 mStringMessage message=\"merlin||wizard|\"\nsend SendNews mStringMessage message=\"|New season|\"\n");
        // Empty segments between or after the pipes are dropped, so "merlin||wizard|" gives two
        // entries.
        game.LogIn();
        Assert.Equal(new[] { "merlin", "wizard" }, MainMenu.Top10Collection);
        Assert.Equal(new[] { "New season" }, MainMenu.NewsCollection);
    }

    // Job 7: "=1" is 1, another value 2, a bare name 0, sorted by status; the request dialog's Ok.
    [Fact]
    public void FriendsSortedByStatusAndRequestAccepted()
    {
        using Game game = new Game(Game.Hello + "send SendFriendsOnline mStringMessage message=\"ann=1|bob|cid=0\"\nsend RequestFriend mStringMessage message=merlin\nexpect RequestFriendSuccess mStringMessage\n");
        // LogIn returns once the friend-request dialog (screen 21) is showing.
        game.LogIn(() => GameSost.CSost == 21);
        // "cid=0" counts as another value and gets 2, "ann=1" gets 1 and bare "bob" gets 0, so
        // sorting by status from highest puts cid first.
        Assert.Equal(new[] { ("cid", 2), ("ann", 1), ("bob", 0) }, Player.Friends.Select(f => (f.Key, f.Value)));
        game.Frame();
        Assert.True(Game.Shows("merlin wants to add you as a friend"));
        game.Click("Ok");
        game.Wait(() => game.Main.ScriptDone);
        Assert.Equal("merlin", Game.Sent<mStringMessage>(game.Main, "RequestFriendSuccess")[0].message);
        // Accepting sends the requester's name back and closes the dialog to screen 0.
        Assert.Equal(0, GameSost.CSost);
    }

    // Job 8: the invitation, the membership and the codes of LeaveTheSearchAndRemoveParty.
    [Fact]
    public void PartyInvitationAcceptedAndMembershipKept()
    {
        using Game game = new Game(Game.Hello + "send RequestParty mStringMessage message=merlin\nsend SendPartyIdAndMember mParty PartyId=3 Login=merlin\nexpect RequestPartySuccess mStringMessage\n");
        // The test waits for both the invitation dialog and the membership message before pressing
        // Ok.
        game.LogIn(() => GameSost.CSost == 21 && MainClient.InParty);
        game.Click("Ok");
        game.Wait(() => game.Main.ScriptDone);
        Assert.Equal("merlin", Game.Sent<mStringMessage>(game.Main, "RequestPartySuccess")[0].message);
    }

    /// <summary>
    /// Each code of LeaveTheSearchAndRemoveParty maps to a screen, a return screen and a text. Only
    /// codes 3 and 4 end the party membership, and code 4 stays on the search screen 50 with no
    /// message.
    /// </summary>
    [Theory]
    [InlineData(0, 2, 0, "", true)]
    [InlineData(1, 20, 2, "The search was canceled", true)]
    [InlineData(2, 20, 2, "Connection is broken", true)]
    [InlineData(3, 20, 50, "The group was disbanded", false)]
    [InlineData(4, 50, 0, "", false)]
    [InlineData(5, 20, 2, "One of the players did not have to take the game", true)]
    public void LeaveTheSearchAndRemovePartyCodes(int code, int screen, int back, string message, bool inParty)
    {
        using Game game = new Game(Game.Hello + "send SendPartyIdAndMember mParty PartyId=3 Login=merlin\nsend StartSearch mBoolMessage message=true\n" +
            $"send LeaveTheSearchAndRemoveParty mIntMessage message={code}\n");
        game.LogIn();
        Assert.Equal((screen, back, message, inParty), (GameSost.CSost, MainMenu.TmpCSost, MainMenu.ServerMessage, MainClient.InParty));
    }

    // Job 9: counted only from others, and not while the chat screen (0, 7) is open.
    [Fact]
    public void ChatCountsOnlyUnreadMessagesFromOthers()
    {
        using Game game = new Game(Game.Hello + "send SendMessageToClient mSendMessage player=merlin message=\"merlin: hi\"\nsend SendMessageToClient mSendMessage player=wizard message=\"wizard: yo\"\nwait 0.5\nsend SendMessageToClient mSendMessage player=ann message=\"ann: hey\"\n");
        // Login is clicked by hand, and the wait stops after two chat lines, so the third line
        // arrives only after the chat screen is opened.
        game.Click("Login");
        game.Wait(() => MainMenu.MessageCollection.Count == 2);
        MainMenu.SetGameSost(0, 7, 0, 0);
        // Sync lets the rest of the main-server script arrive.
        game.Sync(game.Main);
        Assert.Equal(new[] { "merlin: hi", "wizard: yo", "ann: hey" }, MainMenu.MessageCollection);
        // Of the three lines only merlin's counts. The local login is wizard, and ann's line came
        // in while the chat screen (0, 7) was open.
        Assert.Equal(1, MainMenu.MessageCount);
    }

    // Job 10: search, game found, and Ok joins the room server the message named.
    [Fact]
    public void GameFoundOkConnectsToTheRoomServer()
    {
        using Game game = new Game(Game.Hello + "send StartSearch mBoolMessage message=true\nwait 0.5\nsend RequestStartGame mIpPort ip=127.0.0.1 port=$ROOM\n", Game.RoomHello);
        // The second script is the room server that RequestStartGame points the client to.
        game.Click("Login");
        game.Wait(() => GameSost.CSost == 50);
        Assert.True(Game.Shows("Search game"));
        game.Sync(game.Main);
        Assert.True(Game.Shows("Game found!"));
        game.Click("Ok");
        // Ok moves the menu to the waiting screen 55, and the room server then receives
        // HelloRoomServer with the local login.
        Assert.Equal(55, GameSost.CSost);
        game.Wait(() => game.Room.ScriptDone);
        Assert.Equal("wizard", Game.Sent<mPlayerLogin>(game.Room, "HelloRoomServer")[0].Login);
        game.Frame();
        Assert.True(Game.Shows("Waiting for other players"));
    }

    // Job 11: the outcome by ConnectionType; company level 15 is past the last wizard.
    [Theory]
    [InlineData(1, "No free room", 7, "No free room", null, "", 1, 1)]
    [InlineData(2, "Victory", 7, "This is a victory !!!", "Victory", "5", 2, 1)]
    [InlineData(2, "Defeat", 7, "Unfortunately you lost...", "Lose", "", 2, 1)]
    [InlineData(3, "Victory", 4, "This is a victory !!!", "Victory", "40", 9, 0)]
    [InlineData(3, "Victory", 15, "This is a victory !!!", "Victory", "150", 9, 2)]
    public void MatchOutcome(int type, string message, int company, string shown, string background, string reward, int back, int menuLevel)
    {
        using Game game = new Game(Game.Hello + Game.Profile(type, message, company));
        // Type 1 shows a message with no background or reward, type 2 returns to 2 and type 3
        // returns to 9. The reward depends on the company level: 7 gives 5, 4 gives 40 and 15
        // gives 150.
        game.LogIn();
        Assert.Equal((20, back, shown, background, reward, menuLevel),
            (GameSost.CSost, MainMenu.TmpCSost, MainMenu.ServerMessage, MainMenu.CurrentBackGround?.name, MainMenu.VictoryServerMessageint, MainMenu.CompanyLvl));
        game.Frame();
        // The reward line and the gold icon are drawn together, and only when a reward string is
        // present.
        Assert.Equal(reward != "", Game.Shows("Your reward: " + reward) && Game.ShowsTexture("Gold"));
        game.Click("Ok");
        // Ok leaves the outcome screen for the stored return screen and clears the background.
        Assert.Equal((back, null), (GameSost.CSost, MainMenu.CurrentBackGround));
    }

    // Job 12: a failing handler reports the exception to the main server.
    [Fact]
    public void HandlerExceptionIsReportedToTheMainServer()
    {
        using Game game = new Game(Game.Hello + "expect SendAboutErrorToServer mStringMessage\n", Game.RoomHello + Game.Spawn(99, 7, "0,0,0", 1));
        // Spawning prefab 99 makes a handler throw. The test waits until the main-server script
        // has received the error report.
        game.LogIn(() => MainClient.IsConnectedToMS);
        game.JoinRoom(() => game.Main.ScriptDone);
        Assert.Contains("IndexOutOfRange", Game.Sent<mStringMessage>(game.Main, "SendAboutErrorToServer")[0].message);
        // The failed spawn adds nothing to the object collection.
        Assert.Empty(MainClient.GameObjectCollections);
    }

    // The view: the language button switches the texts.
    [Fact]
    public void LanguageButtonSwitchesTables()
    {
        using Game game = new Game();
        game.Frame();
        // The button carries the name of the language now in use, so pressing Eng switches the
        // menu to the Russian table and the button then reads Ru.
        game.Click("Eng");
        game.Frame();
        Assert.True(Game.Shows("Ru") && Game.Shows("Логин") && !Game.Shows("Login"));
    }
}
