/*
 * Holds the menu's shared state in static fields that other code fills, and each OnGUI frame draws
 * exactly one screen. The screen is chosen from GameSost.CSost in a fixed order: codes 20, 21, 22,
 * 50 and 55 first, then the login form while the main server is not connected, otherwise the
 * profile. Dialog screens return to the screen stored by SetGameSost and clear the stored one.
 * Rows are placed by Column and NextRow, which must start again every frame. Exceptions in Start
 * or OnGUI are logged and also sent to the server as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu: static state that MainClient's handlers fill, and its view in one column of plain
/// rects. Screens are picked by GameSost; SetGameSost keeps the screen to return to.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static string Login = string.Empty;
    public static string Password = string.Empty;
    /// <summary>
    /// Set to 0 by the Login button and to 1 by the Registration button, just before connecting.
    /// </summary>
    public static int LoginType = 0;

    public static string ServerMessage = string.Empty;
    public static Texture2D CurrentBackGround;
    public static string VictoryServerMessage = string.Empty;
    public static string VictoryServerMessageint = string.Empty;
    public static Texture2D VictoryServerMessageTex;

    public static List<WizardType> ListWizards = new List<WizardType>();
    public static int CompanyLvl = 0;

    public static List<string> MessageCollection = new List<string>();
    public static int MessageCount = 0;
    public static List<string> Top10Collection = new List<string>();
    public static List<string> NewsCollection = new List<string>();

    // Set by RequestFriend and RequestParty; the request dialog's Ok answers with them.
    public static string AskedPl = string.Empty;
    /// <summary>
    /// The message type that the request dialog's Ok uses to send AskedPl.
    /// </summary>
    public static short MainMessageType;

    /// <summary>
    /// The screen a dialog goes back to; leaving a dialog resets these to 0, 0.
    /// </summary>
    public static int TmpDSost = 0;
    public static int TmpCSost = 0;
    public static bool isSound = true;

    public string GameVersion = "1.0";
    public Texture2D Gold;

    // The language table the texts are shown through.
    Dictionary<string, string> Language = AllDictionarys.EngDictionary;
    /// <summary>
    /// Layout cursor: the x of the current column and the top of the next row.
    /// </summary>
    float ColumnX, RowY;

    void Start()
    {
        try
        {
            // One wizard per company level; beating it pays its PrizCount in gold.
            ListWizards.Clear();
            // The list is static and outlives the component, so it is cleared first, or a second
            // Start would leave 30 entries. The levels run from 0 to 14 and the prize is 10 * (i +
            // 1): level 0 pays 10 and level 14 pays 150.
            for (int i = 0; i < 15; i++)
            {
                ListWizards.Add(new WizardType { lvl = i, PrizCount = (10 * (i + 1)).ToString(), PrizTexture = Gold });
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    /// <summary>
    /// Shows screen (dSost, cSost) and keeps (tmpDSost, tmpCSost) as the screen to return to.
    /// </summary>
    public static void SetGameSost(int dSost, int cSost, int tmpDSost, int tmpCSost)
    {
        GameSost.DSost = dSost;
        GameSost.CSost = cSost;
        TmpDSost = tmpDSost;
        TmpCSost = tmpCSost;
    }

    void OnGUI()
    {
        try
        {
            // The button's label is key "0" of the current table, and a click swaps between the
            // English and Russian tables.
            if (GUI.Button(new Rect(Screen.width - 110, 10, 100, 24), Language["0"]))
            {
                Language = Language == AllDictionarys.EngDictionary ? AllDictionarys.RuDictionary : AllDictionarys.EngDictionary;
            }

            // Resets the row cursor every frame; without it, rows would keep moving down frame
            // after frame.
            Column(10);
            // The dialog codes are tested before the connection state, so they show whether or not
            // the main server is connected.
            if (GameSost.CSost == 20)
            {
                MessageBox();
            }
            else if (GameSost.CSost == 21)
            {
                GUI.Label(NextRow(), AskedPl + Text(ServerMessage));
                if (GUI.Button(NextRow(), Text("Ok")))
                {
                    // Ok answers the request by sending the asked player's name back; both Ok and
                    // Cancel then go back to the stored screen.
                    MainClient.Client.Send(MainMessageType, new mStringMessage { message = AskedPl });
                    SetGameSost(TmpDSost, TmpCSost, 0, 0);
                }
                if (GUI.Button(NextRow(), Text("Cancel")))
                {
                    SetGameSost(TmpDSost, TmpCSost, 0, 0);
                }
            }
            else if (GameSost.CSost == 22)
            {
                GUI.Label(NextRow(), Text(ServerMessage));
                if (GUI.Button(NextRow(), Text("Ok")))
                {
                    SetGameSost(TmpDSost, TmpCSost, 0, 0);
                    // After going back, this Ok opens the room-server link at the RS address.
                    MainClient.ClientRS.Connect(MainClient.RSConnectIP, MainClient.RSConnectPort);
                }
            }
            else if (GameSost.CSost == 50)
            {
                GUI.Label(NextRow(), Text("Search game"));
            }
            else if (GameSost.CSost == 55)
            {
                GUI.Label(NextRow(), Text("Waiting for other players"));
            }
            else if (!MainClient.IsConnectedToMS)
            {
                LoginForm();
            }
            else
            {
                Profile();
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void MessageBox()
    {
        if (CurrentBackGround != null)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), CurrentBackGround);
        }
        GUI.Label(NextRow(), Text(ServerMessage));
        // The victory line and its picture are shown only when a victory message is set.
        if (VictoryServerMessage != string.Empty)
        {
            GUI.Label(NextRow(), Text(VictoryServerMessage) + VictoryServerMessageint);
            GUI.DrawTexture(NextRow(), VictoryServerMessageTex);
        }
        if (GUI.Button(NextRow(), Text("Ok")))
        {
            // Everything is cleared so that the next message box does not show the old background
            // or prize.
            CurrentBackGround = null;
            VictoryServerMessage = string.Empty;
            VictoryServerMessageint = string.Empty;
            VictoryServerMessageTex = null;
            SetGameSost(TmpDSost, TmpCSost, 0, 0);
        }
    }

    void LoginForm()
    {
        GUI.Label(NextRow(), Text("Login"));
        Login = GUI.TextField(NextRow(), Login);
        GUI.Label(NextRow(), Text("Password"));
        Password = GUI.PasswordField(NextRow(), Password, '*');
        if (GUI.Button(NextRow(), Text("Login")))
        {
            LoginType = 0;
            // Both buttons connect to the same server and differ only in LoginType.
            MainClient.Client.Connect(MainClient.ConnectIP, MainClient.ConnectPort);
        }
        if (GUI.Button(NextRow(), Text("Registration")))
        {
            LoginType = 1;
            MainClient.Client.Connect(MainClient.ConnectIP, MainClient.ConnectPort);
        }
        GUI.Label(NextRow(), Text(ServerMessage));
    }

    void Profile()
    {
        GUI.Label(NextRow(), Player.Login);
        GUI.Label(NextRow(), Text("Level: ") + Player.lvl);
        GUI.Label(NextRow(), Text("Experience: ") + Player.exp);
        GUI.Label(NextRow(), Text("Gold") + ": " + Player.gold);
        GUI.Label(NextRow(), Text("Crystals") + ": " + Player.kristal);
        // The key starts with a Cyrillic letter, as in AllDictionarys.
        GUI.Label(NextRow(), Text("Сompany") + ": " + CompanyLvl);
        GUI.Label(NextRow(), Text("Chat") + " (" + MessageCount + ")");
        foreach (var Message in MessageCollection)
        {
            GUI.Label(NextRow(), Message);
        }

        // The second column starts at 40% of the screen width and its rows start again from the
        // top; with a width of 1000 it sits at x = 400.
        Column(Screen.width * 0.4f);
        GUI.Label(NextRow(), Text("Top 10"));
        foreach (var Str in Top10Collection)
        {
            GUI.Label(NextRow(), Str);
        }
        GUI.Label(NextRow(), Text("News"));
        foreach (var Str in NewsCollection)
        {
            GUI.Label(NextRow(), Str);
        }
        GUI.Label(NextRow(), Text("Friends"));
        foreach (var Friend in Player.Friends)
        {
            GUI.Label(NextRow(), Friend.Key + ": " + Friend.Value);
        }
    }

    // Shows a key through the current table; text that is no key is shown as it is.
    string Text(string key)
    {
        string value;
        // A null key gives null.
        return key != null && Language.TryGetValue(key, out value) ? value : key;
    }

    void Column(float x)
    {
        ColumnX = x;
        RowY = 10;
    }

    Rect NextRow()
    {
        // Each row is 24 pixels tall and rows are 26 apart. After Column(10), the first call moves
        // RowY to 36 and returns a row at y = 10, and the next one returns y = 36.
        RowY += 26;
        return new Rect(ColumnX, RowY - 26, 320, 24);
    }
}
