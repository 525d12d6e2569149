/*
 * Keeps two networking clients: one to a main server for login, friends, party, chat, news and
 * matchmaking, and one to a room server that runs the match. Start gives each client one reliable
 * channel and registers every message handler. The handlers write into static state shared with
 * MainMenu, Player, PlayerControll and the GameObjectCollections list. During a match,
 * NetworkInstanite fills that list, move and snapshot messages set each object's targets, and
 * Update moves the objects toward those targets every frame. ReloadClient tears a match down and
 * hands control back to MainMenu, and every handler reports its own exceptions to the main server.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using UnityEngine.Networking; //Include unity library to use network

public class MainClient : MonoBehaviour
{
    /// <summary>
    /// Connection to the main server, and also the link every catch block uses to report exceptions
    /// back to it.
    /// </summary>
    public static NetworkClient Client;
    /// <summary>
    /// Connection to the room server; the handlers registered on it run only for messages that
    /// arrive over this link.
    /// </summary>
    public static NetworkClient ClientRS;
    /// <summary>
    /// Id the room server assigned to this client in HelloClientImRoomServer; StartGame and
    /// MagicImpact compare it with each object's ConnectionId to find the local player's character.
    /// </summary>
    public static int RSMyConnectionId = 0; 

    public static string ConnectIP = "203.0.113.10";
    public static int ConnectPort = 55000;
    
    /// <summary>
    /// Room-server endpoint, empty until RequestStartGame copies it from the main server's message.
    /// </summary>
    public static string RSConnectIP = string.Empty;
    public static int RSConnectPort = 0;

    /// <summary>
    /// Every object spawned by NetworkInstanite in the current match; handlers find entries by Id
    /// or ConnectionId, and ReloadClient destroys and clears them all.
    /// </summary>
    public static List<NetworkGameObject> GameObjectCollections = new List<NetworkGameObject>();

    /// <summary>
    /// Set when the main server greets the client; Update treats a lost link as broken only while
    /// this is true, so handlers that disconnect on purpose clear it first.
    /// </summary>
    public static bool IsConnectedToMS = false;
    public static bool InParty = false;

    /// <summary>
    /// Units per second at which Update moves characters (TypeNum 0) toward NewPos.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Multiplied by deltaTime to give the Lerp fraction; e.g. 10 at 60 fps turns about 17% of the
    /// remaining angle each frame.
    /// </summary>
    public float LerpValueRot;
    /// <summary>
    /// Prefabs indexed by the prefab number the room server sends; entry 0 is handled as a
    /// character everywhere TypeNum is tested.
    /// </summary>
    public GameObject[] ArryGameObj = new GameObject[20];
    /// <summary>
    /// Divisor for correction speed: a gap of d units is closed at d / KoeffInter units per second,
    /// so a value of 1 covers the gap in about one second.
    /// </summary>
    public float KoeffInter = 1;

    /// <summary>
    /// Highest message id seen from the room server; SendCorrectPosition ignores any snapshot whose
    /// id is not greater than this.
    /// </summary>
    public static int messageCount = 0;
    public PlayerControll PlayerControl;

    public Texture2D Victory;
    public Texture2D Lose;

    public AudioSource Audio;
    public AudioClip Main;
    public AudioClip Clip1;
    public AudioClip Clip2;
    public AudioClip Clip3;

    public GameObject Map1;
    public GameObject Map2;
    public GameObject Map3;

    float CurrLatencity = 0;

    void Start()
    {
        try
        {
            // Each client gets its own config with a single reliable channel, and Configure's
            // second argument limits it to one connection.
            ConnectionConfig ccfg = new ConnectionConfig();
            ccfg.AddChannel(QosType.Reliable);
            Client = new NetworkClient();
            Client.Configure(ccfg, 1);

            ConnectionConfig ccfg1 = new ConnectionConfig();
            ccfg1.AddChannel(QosType.Reliable);
            ClientRS = new NetworkClient();
            ClientRS.Configure(ccfg1, 1);

            // Registration must come after both clients exist, because RegisterAllHandler binds
            // handlers on both of them.
            RegisterAllHandler();
            PlayerControl = GetComponent<PlayerControll>();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void Update()
    {
        try
        {
            // A link that drops while IsConnectedToMS is still true counts as broken: the match is
            // torn down and the menu shows the break. Handlers that disconnect deliberately clear
            // the flag beforehand, so this branch skips them.
            if (!Client.isConnected && IsConnectedToMS)
            {
                ReloadClient();
                InParty = false;
                IsConnectedToMS = false;
                MainMenu.ServerMessage = "Connection is broken";
                MainMenu.SetGameSost(0, 20, 0, 0);
            }

            CurrLatencity += Time.deltaTime;

            // Each object gets two movement passes: characters (TypeNum 0) ease toward the NewPos
            // and NewRot from move messages, and every object also drifts toward the NewCorrectPos
            // set by snapshots.
            foreach (var CurrElement in GameObjectCollections)
            {
                if (CurrElement.TypeNum == 0)
                {
                    if (CurrElement.NewRot != CurrElement.Obj.transform.rotation)
                        CurrElement.Obj.transform.rotation = Quaternion.Lerp(CurrElement.Obj.transform.rotation, CurrElement.NewRot, LerpValueRot * Time.deltaTime);

                    if (CurrElement.NewPos != CurrElement.Obj.transform.position)
                        CurrElement.Obj.transform.position = Vector3.MoveTowards(CurrElement.Obj.transform.position, CurrElement.NewPos, Speed * Time.deltaTime);

                    // When a character reaches its target, the run animation drops back to idle;
                    // SendPositionRotation switches it to Run again on the next move.
                    if (CurrElement.Obj.transform.position == CurrElement.NewPos && CurrElement.Animate != null && CurrElement.Animation == "Run")
                    {
                        CurrElement.Animation = "Idle2";
                        CurrElement.Animate.Play("Idle2");
                    }
                }
                // Unity's Vector3 inequality ignores differences below about 1e-5. The step is
                // Dirrection * CorrectSpeed * deltaTime; e.g. a 0.3-unit gap with KoeffInter 1
                // gives CorrectSpeed 0.3, about 0.005 units per frame at 60 fps.
                if(CurrElement.Obj.transform.position != CurrElement.NewCorrectPos)
                {
                    CurrElement.Obj.transform.position += CurrElement.Dirrection * CurrElement.CorrectSpeed * Time.deltaTime;
                }
            }          
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    public void RegisterAllHandler()
    {
        try
        {          
            // Handlers registered on Client serve main-server messages; each RegisterHandler call
            // binds one message type to one method.
            Client.RegisterHandler(MessageType.HelloClient, HelloClient);
            Client.RegisterHandler(MessageType.TransferPlayer, TransferPlayer);
            Client.RegisterHandler(MessageType.LoginRegistrationFailed, LoginRegistrationFailed);
            Client.RegisterHandler(MessageType.DisconnectPlayer, DisconnectPlayer);
            Client.RegisterHandler(MessageType.SendMessage, SendMessage);
            Client.RegisterHandler(MessageType.SendTop10, SendTop10);
            Client.RegisterHandler(MessageType.SendNews, SendNews);
            Client.RegisterHandler(MessageType.RequestFriend, RequestFriend);
            Client.RegisterHandler(MessageType.SendFriendsOnline, SendFriendsOnline);          
            Client.RegisterHandler(MessageType.RequestParty, RequestParty);
            Client.RegisterHandler(MessageType.SendPartyIdAndMember, SendPartyIdAndMember);
            Client.RegisterHandler(MessageType.SendMessageToClient, SendMessageToClient);
            Client.RegisterHandler(MessageType.StartSearch, StartSearch);
            Client.RegisterHandler(MessageType.RequestStartGame, RequestStartGame);
            Client.RegisterHandler(MessageType.LeaveTheSearchAndRemoveParty, LeaveTheSearchAndRemoveParty);


            // Room-server handlers go on ClientRS, so they fire only for messages that arrive over
            // the room link.
            ClientRS.RegisterHandler(MessageType.HelloClientImRoomServer, HelloClientImRoomServer);
            ClientRS.RegisterHandler(MessageType.NetworkInstanite, NetworkInstanite);
            ClientRS.RegisterHandler(MessageType.StartGame, StartGame);
            ClientRS.RegisterHandler(MessageType.SendPositionRotation, SendPositionRotation);
            ClientRS.RegisterHandler(MessageType.SendHPMP, SendHPMP);
            ClientRS.RegisterHandler(MessageType.DestroyObject, DestroyObject);
            ClientRS.RegisterHandler(MessageType.MagicImpact, MagicImpact);
            ClientRS.RegisterHandler(MessageType.Teleport, Teleport);
            ClientRS.RegisterHandler(MessageType.ContrSpell, ContrSpell);
            ClientRS.RegisterHandler(MessageType.DestroyPlObj, DestroyPlObj);
            ClientRS.RegisterHandler(MessageType.ViewToPartyMember, ViewToPartyMember);            
            ClientRS.RegisterHandler(MessageType.DisconnectFormRS, DisconnectFormRS);
            ClientRS.RegisterHandler(MessageType.SendCorrectPosition, SendCorrectPosition);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }
    
    #region MinerServ methods
    void HelloClient(NetworkMessage msg)
    {
        try
        {
            mBoolMessage ServerMsg = msg.ReadMessage<mBoolMessage>();
            // The flag is set whatever the reply says, so from this point on Update reports a
            // dropped link.
            IsConnectedToMS = true;

            if (ServerMsg.message == true) // Если подключение к серверу успешно 
            {
                // Credentials and game version are sent in answer to the greeting. LoginType is
                // then reset to 0, so a later greeting sends 0 unless MainMenu sets it again.
                Client.Send(MessageType.HelloServer, new mPlayerLogin
                {
                    Login = MainMenu.Login,
                    Password = MainMenu.Password,
                    LoginType = MainMenu.LoginType,
                    GameVersion = GetComponent<MainMenu>().GameVersion
                });
                
                MainMenu.LoginType = 0;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void TransferPlayer(NetworkMessage msg)
    {
        try
        {
            // ConnectionType picks how the menu reacts. For every type, including values not
            // tested below, the player's characteristics are then updated from the same message.
            mPlayer ServerMsg = msg.ReadMessage<mPlayer>();

            if (ServerMsg.ConnectionType == 1) // Ошибка при попытке подключения в поиск игры
            {
                MainMenu.ServerMessage = ServerMsg.ConnectionMessage;
                MainMenu.SetGameSost(0, 20, 0, 1);
            }

            if (ServerMsg.ConnectionType == 2) // Отключение из локбайба
            {
                // The match is torn down before the result screen is set up.
                ReloadClient();

                if (ServerMsg.ConnectionMessage == "Victory")
                {
                    MainMenu.CurrentBackGround = Victory;
                    MainMenu.ServerMessage = "This is a victory !!!";
                    MainMenu.VictoryServerMessage = "Your reward:";
                    // A lobby exit (type 2) always shows a fixed reward of 5 with the Gold
                    // texture; type 3 looks its reward up instead.
                    MainMenu.VictoryServerMessageint = "5";
                    MainMenu.VictoryServerMessageTex = GetComponent<MainMenu>().Gold;
                    MainMenu.SetGameSost(0, 20, 0, 2);
                }
                else
                {
                    MainMenu.CurrentBackGround = Lose;
                    MainMenu.ServerMessage = "Unfortunately you lost...";                 
                    MainMenu.SetGameSost(0, 20, 0, 2);
                }
                
            }
            if (ServerMsg.ConnectionType == 3) // При закрытии комнаты
            {
                ReloadClient();
                if (ServerMsg.ConnectionMessage == "Victory")
                {
                    MainMenu.CurrentBackGround = Victory;
                    MainMenu.ServerMessage = "This is a victory !!!";
                    MainMenu.VictoryServerMessage = "Your reward:";

                    // The reward comes from the wizard entry whose lvl is one below CompanyLvl;
                    // e.g. CompanyLvl 4 selects the entry with lvl 3.
                    WizardType Level = MainMenu.ListWizards.FirstOrDefault(x => x.lvl == ServerMsg.CompanyLvl - 1);
                    MainMenu.VictoryServerMessageint = Level.PrizCount;
                    MainMenu.VictoryServerMessageTex = Level.PrizTexture;
                    MainMenu.SetGameSost(0, 20, 0, 9);
                }
                else
                {
                    MainMenu.CurrentBackGround = Lose;
                    MainMenu.ServerMessage = "Unfortunately you lost...";
                    MainMenu.SetGameSost(0, 20, 0, 9);
                }
                
            }

            Player.SetPlayerCharacteristic(ServerMsg);
            // Integer division groups five company levels into one menu level: CompanyLvl 0 to 4
            // gives 0, and 5 to 9 gives 1.
            MainMenu.CompanyLvl = Player.CompanyLvl / 5;

            // The menu level drops by one when the raw CompanyLvl passes the last ListWizards
            // index; e.g. with 3 wizards, CompanyLvl 7 gives 7 / 5 = 1, and since 7 > 2 it becomes
            // 0.
            if (Player.CompanyLvl > MainMenu.ListWizards.Count - 1)
            {
                MainMenu.CompanyLvl--;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void LoginRegistrationFailed(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();

            // The known errors fall into two groups that lead to different SetGameSost states. Any
            // other text changes no state, but it is still shown and still disconnects the client.
            if (ServerMsg.message == "ThisAccountIsNotExist" || ServerMsg.message == "PlayerAlreadyInTheGame" || ServerMsg.message == "OldVersion")
            {
                MainMenu.SetGameSost(0, 20, 0, 0);
            }
            
            else if (ServerMsg.message == "PasswordIsNotCorrect" || ServerMsg.message == "loginIsAlreadyRegistered" || ServerMsg.message == "LoginIsNotCorrect")
            {
                MainMenu.SetGameSost(0, 20, 1, 0);
            }

            MainMenu.ServerMessage = ServerMsg.message;
            // Cleared before the disconnect, so Update does not report the deliberate disconnect
            // as a broken connection.
            IsConnectedToMS = false;

            Client.Disconnect();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void DisconnectPlayer(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();

            // Only ServerShutdown is acted on; any other text is read and then ignored.
            if (ServerMsg.message == "ServerShutdown")
            {
                ReloadClient();
                MainMenu.ServerMessage = ServerMsg.message;
                MainMenu.SetGameSost(0, 20, 0, 0);

                InParty = false;
                // Chat history, the unread counter and the friend list are emptied, so the next
                // login starts fresh.
                MainMenu.MessageCollection.Clear();
                MainMenu.MessageCount = 0;                
                Player.Friends.Clear();                

                // Cleared before the disconnect, as in LoginRegistrationFailed, so Update does not
                // take the shutdown for a broken link and replace its message.
                IsConnectedToMS = false;
                Client.Disconnect();
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendMessage(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();

            // The current DSost and CSost are passed back unchanged, so only the first two
            // arguments change while the text is shown.
            MainMenu.SetGameSost(0, 20, GameSost.DSost, GameSost.CSost);
            MainMenu.ServerMessage = ServerMsg.message;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendTop10(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();
            MainMenu.Top10Collection.Clear();

            // The list arrives as one '|'-separated string, and empty pieces are skipped; e.g.
            // "a|b|" yields two entries.
            string[] StrArr = ServerMsg.message.Split('|');

            foreach (var Str in StrArr)
            {
                if (Str != string.Empty)
                {
                    MainMenu.Top10Collection.Add(Str);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendNews(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();
            MainMenu.NewsCollection.Clear();

            // Same format as the top-ten list: pieces are split on '|' and empty ones are dropped.
            string[] StrArr = ServerMsg.message.Split('|');

            foreach (var Str in StrArr)
            {
                if (Str != string.Empty)
                {
                    MainMenu.NewsCollection.Add(Str);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void RequestFriend(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();

            // The requester goes to AskedPl, and MainMessageType is set to RequestFriendSuccess
            // for MainMenu to read. The second SetGameSost argument is 21 here rather than the 20
            // used for plain messages.
            MainMenu.AskedPl = ServerMsg.message;
            MainMenu.ServerMessage = " wants to add you as a friend";
            MainMenu.MainMessageType = MessageType.RequestFriendSuccess;
            MainMenu.SetGameSost(0, 21, GameSost.DSost, GameSost.CSost);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendFriendsOnline(NetworkMessage msg)
    {
        try
        { 
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();
            // Player receives the raw string and does its own parsing.
            Player.SetPlayerFriends(ServerMsg.message);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void RequestParty(NetworkMessage msg)
    {
        try
        {
            mStringMessage ServerMsg = msg.ReadMessage<mStringMessage>();

            // Same pattern as RequestFriend, but with RequestPartySuccess as the stored message
            // type.
            MainMenu.AskedPl = ServerMsg.message;
            MainMenu.ServerMessage = " invites you in group";
            MainMenu.MainMessageType = MessageType.RequestPartySuccess;
            MainMenu.SetGameSost(0, 21, GameSost.DSost, GameSost.CSost);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendPartyIdAndMember(NetworkMessage msg)
    {
        try
        {
            // The message body is never read; its arrival alone marks the client as being in a
            // party.
            InParty = true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendMessageToClient(NetworkMessage msg)
    {
        try
        {
            mSendMessage ServerMsg = msg.ReadMessage<mSendMessage>();

            // Every chat line is stored, including the player's own.
            MainMenu.MessageCollection.Add(ServerMsg.message);

            // The unread counter goes up only for lines from other players, and only while DSost
            // is 0 and CSost is not 7.
            if (ServerMsg.player != MainMenu.Login && GameSost.DSost == 0 && GameSost.CSost != 7)
            {

                MainMenu.MessageCount++;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void StartSearch(NetworkMessage msg)
    {
        try
        {
            mBoolMessage ServerMsg = msg.ReadMessage<mBoolMessage>();

            // A true reply sets the state fields directly instead of through SetGameSost, and
            // zeroes the Tmp values.
            if (ServerMsg.message == true)
            {
                GameSost.DSost = 0;
                GameSost.CSost = 50;
                MainMenu.TmpCSost = 0;
                MainMenu.TmpDSost = 0;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void LeaveTheSearchAndRemoveParty(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();

            // The integer code selects a single outcome. Codes outside 0 to 5 do nothing, and
            // since the tests are exclusive values, at most one branch runs.
            if (ServerMsg.message == 0)
            {
                GameSost.DSost = 0;
                GameSost.CSost = 2;
                MainMenu.TmpDSost = 0;
                MainMenu.TmpCSost = 0;
            }

            if (ServerMsg.message == 1)
            {
                MainMenu.TmpDSost = 0;
                MainMenu.TmpCSost = 0;
                MainMenu.ServerMessage = "The search was canceled";
                MainMenu.SetGameSost(0, 20, 0, 2);
            }

            if (ServerMsg.message == 2)
            {
                // Code 2 also tears down any running match before showing the message.
                ReloadClient();

                MainMenu.ServerMessage = "Connection is broken";
                MainMenu.SetGameSost(0, 20, 0, 2);
            }

            if (ServerMsg.message == 3)
            {
                InParty = false;
                MainMenu.ServerMessage = "The group was disbanded";
                MainMenu.SetGameSost(0, 20, GameSost.DSost, GameSost.CSost);
            }

            if (ServerMsg.message == 4)
            {
                // Code 4 only clears the party flag and shows nothing.
                InParty = false;
            }

            if (ServerMsg.message == 5)
            {
                MainMenu.TmpDSost = 0;
                MainMenu.TmpCSost = 0;
                MainMenu.ServerMessage = "One of the players did not have to take the game";
                MainMenu.SetGameSost(0, 20, 0, 2);
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void RequestStartGame(NetworkMessage msg)
    {
        try
        {
            mIpPort ServerMsg = msg.ReadMessage<mIpPort>();

            // This handler only stores the room-server endpoint and resets the state; it opens no
            // connection itself.
            RSConnectIP = ServerMsg.ip;
            RSConnectPort = ServerMsg.port;

            MainMenu.ServerMessage = "Game found";
            MainMenu.TmpDSost = 0;
            MainMenu.TmpCSost = 0;
            MainMenu.SetGameSost(0, 22, 0, 55);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }
    #endregion

    #region RoomServer methods
    void HelloClientImRoomServer(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();
            // Stored before replying, so StartGame and MagicImpact can recognise the local
            // player's objects by ConnectionId.
            RSMyConnectionId = ServerMsg.message;

            // Sends the same login data the main server received, but LoginType is not reset here.
            ClientRS.Send(MessageType.HelloRoomServer, new mPlayerLogin {
                                                            Login = MainMenu.Login,
                                                            Password = MainMenu.Password,
                                                            LoginType = MainMenu.LoginType,
                                                            GameVersion = GetComponent<MainMenu>().GameVersion
            });
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void NetworkInstanite(NetworkMessage msg)
    {
        try
        {
            mSpawn ServerMsg = msg.ReadMessage<mSpawn>();
            
            // prefubNum indexes ArryGameObj directly; a number outside the array throws here, and
            // the object is then never added to the list.
            GameObject Obj = (GameObject)Instantiate(ArryGameObj[ServerMsg.prefubNum], ServerMsg.position, ServerMsg.rotation);

            // Both targets start at the spawn point, so Update leaves the object still until
            // messages move it. Speed starts at 1 and later scales the snap threshold in
            // SendCorrectPosition.
            GameObjectCollections.Add(new NetworkGameObject
            {
                Obj = Obj,
                ConnectionId = ServerMsg.connectionId,
                Id = ServerMsg.id,
                TypeNum = ServerMsg.prefubNum,
                NewPos = ServerMsg.position,
                NewRot = ServerMsg.rotation,
                Name = ServerMsg.name,
                Speed = 1,
                NewCorrectPos = ServerMsg.position
            });

            // A nonzero trackingId links the new object to one spawned earlier, and no link is
            // made if that target is not in the list yet. When a link is made, the new prefab
            // needs a Tracking component.
            if (ServerMsg.trackingId != 0)
            {
                var TracCell = GameObjectCollections.FirstOrDefault(x => x.Id == ServerMsg.trackingId);
                if (TracCell != null)
                {
                    Obj.GetComponent<Tracking>().TrackingObj = TracCell.Obj;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void StartGame(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();

            // All three maps are hidden first, then at most one is shown according to the map
            // number; any other number leaves them all hidden.
            Map1.SetActive(false);
            Map2.SetActive(false);
            Map3.SetActive(false);

            // MainMenu stays disabled for the match, and ReloadClient enables it again.
            GetComponent<MainMenu>().enabled = false;

            // Name labels and Animation references are set only here, so characters must spawn
            // before StartGame. A character spawned later keeps a null Animate and is skipped by
            // every animation change.
            foreach (var CurrEl in GameObjectCollections)
            {
                if (CurrEl.TypeNum == 0)
                {
                    CurrEl.Obj.GetComponentInChildren<TextMesh>().text = CurrEl.Name;
                    CurrEl.Animate = CurrEl.Obj.GetComponentInChildren<Animation>();
                    CurrEl.Animation = "Idle2";
                    // The Run clip plays at 1.7 times normal speed.
                    CurrEl.Animate["Run"].speed = 1.7f;

                    // The character whose ConnectionId matches this client becomes the controlled
                    // object, and this object's Camera becomes the player camera.
                    if (CurrEl.ConnectionId == RSMyConnectionId)
                    {
                        PlayerControll.PlayerObject = CurrEl.Obj;
                        PlayerControll.PalyerCamera = GetComponent<Camera>();
                        transform.position = new Vector3(0, 3, 0);
                    }
                }
            }

            if(ServerMsg.message == 1)
            {
                Map1.SetActive(true);
            }

            if (ServerMsg.message == 2)
            {
                Map2.SetActive(true);
            }

            if (ServerMsg.message == 3)
            {
                Map3.SetActive(true);
            }

            // With sound on, the track follows the map number; any other number leaves the clip
            // null.
            if (MainMenu.isSound)
            {
                AudioClip Music = null;

                if(ServerMsg.message == 1)
                {
                    Music = Clip1;
                }

                if (ServerMsg.message == 2)
                {
                    Music = Clip2;
                }

                if (ServerMsg.message == 3)
                {
                    Music = Clip3;
                }

                Audio.clip = Music;
                Audio.Play();
            }

            PlayerControll.IsLife = true;
            PlayerControl.TimerOfStart = 3;
            PlayerControl.enabled = true;
            GC.Collect();

            // messageCount restarts at 0, so the first snapshot of the new match with an id above
            // 0 is applied.
            CurrLatencity = 0;
            messageCount = 0;
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }

    }

    void SendPositionRotation(NetworkMessage msg)
    {
        try
        {
            mPositionRotation ServerMsg = msg.ReadMessage<mPositionRotation>();
            foreach (var CurrEl in GameObjectCollections)
            {
                if (CurrEl.Id == ServerMsg.id)
                {
                    // messageCount rises to the highest move id so far, so SendCorrectPosition
                    // drops older snapshots; e.g. after move 12, snapshot 11 is ignored and
                    // snapshot 13 is applied.
                    if(messageCount < ServerMsg.MessageId)
                        messageCount = ServerMsg.MessageId;
                    // Characters get new targets that Update eases toward. Other objects are
                    // turned at once and given a correction target instead.
                    if (CurrEl.TypeNum == 0)
                    {
                        CurrEl.NewPos = ServerMsg.pos;
                        CurrEl.NewRot = ServerMsg.rot;

                        if (CurrEl.Animate != null && CurrEl.Animation == "Idle2")
                        {
                            CurrEl.Animation = "Run";
                            CurrEl.Animate.Play("Run");
                        }
                    }
                    else
                    {
                        CurrEl.Obj.transform.rotation = ServerMsg.rot;
                        // Each update adds 1 to the SpellMove speed and to the entry's Speed, and
                        // Speed widens the snap threshold in SendCorrectPosition by 0.5; e.g.
                        // after 3 updates Speed is 4 and the threshold is 2.0.
                        CurrEl.Obj.GetComponent<SpellMove>().SpellSpeed += 1;
                        CurrEl.Speed += 1;
                        CurrEl.NewCorrectPos = ServerMsg.pos;
                    }
                    // Only the first entry with a matching Id is updated.
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendHPMP(NetworkMessage msg)
    {
        try
        {
            mDoubleInt ServerMsg = msg.ReadMessage<mDoubleInt>();

            Player.HP = ServerMsg.message1;
            Player.MP = ServerMsg.message2;

            // Negative values from the server are clamped to 0.
            if (Player.HP < 0)
                Player.HP = 0;

            if (Player.MP < 0)
                Player.MP = 0;

        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void DestroyObject(NetworkMessage msg)
    {
        try
        {
            mDestroyObj ServerMsg = msg.ReadMessage<mDestroyObj>();

            foreach (var CurrEl in GameObjectCollections)
            {
                // id1 is the object to remove. id2, unless it is -1, names a second object removed
                // along with it, and prefuNnum, unless it is -1, spawns an effect prefab at pos.
                if (CurrEl.Id == ServerMsg.id1)
                {
                    if (ServerMsg.id2 != -1)
                    {
                        var RM = GameObjectCollections.FirstOrDefault(x => x.Id == ServerMsg.id2);

                        if (RM != null)
                        {
                            Destroy(RM.Obj);
                            GameObjectCollections.Remove(RM);
                        }
                    }

                    // Removing from the list while looping over it is possible only because the
                    // loop breaks right after; otherwise the next iteration would throw.
                    GameObjectCollections.Remove(CurrEl);
                    Destroy(CurrEl.Obj);

                    if (ServerMsg.prefuNnum != -1)
                    {
                        // Unity's Destroy takes effect at the end of the frame, so CurrEl.Obj can
                        // still be read here. The spawned effect is not added to
                        // GameObjectCollections, so ReloadClient does not destroy it.
                        Instantiate(ArryGameObj[ServerMsg.prefuNnum], ServerMsg.pos, CurrEl.Obj.transform.rotation);
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void MagicImpact(NetworkMessage msg)
    {
        try
        {
            mDoubleInt ServerMsg = msg.ReadMessage<mDoubleInt>();

            // message1 is an object id and message2 an effect code. Only code 1 uses the id, while
            // codes 2 to 5 set BuffText and a TimerOfWriteBuff of 2.
            if (ServerMsg.message2 == 1)
            {
                foreach (var CurrEl in GameObjectCollections)
                {
                    if (CurrEl.Id == ServerMsg.message1)
                    {
                        if (CurrEl.Animate != null && CurrEl.Animation == "Run")
                        {
                            // A running character that is stunned has its targets pinned to where
                            // it stands, so Update stops moving and turning it.
                            CurrEl.NewPos = CurrEl.Obj.transform.position;
                            CurrEl.NewRot = CurrEl.Obj.transform.rotation;
                            CurrEl.Animation = "Idle2";
                            CurrEl.Animate.Play("Idle2");
                        }

                        // Only the local player's own character gets the stun, a cleared pending
                        // spell and the stun text.
                        if (CurrEl.ConnectionId == RSMyConnectionId)
                        {
                            Player.IsStun = true;
                            PlayerControll.NewSpellCast = null;
                            PlayerControl.BuffText = PlayerControl.StunText;
                            PlayerControl.TimerOfWriteBuff = 2;
                        }
                        break;
                    }
                }
            }

            if (ServerMsg.message2 == 2)
            {
                PlayerControl.BuffText = PlayerControl.CourseText;
                PlayerControl.TimerOfWriteBuff = 2;
            }

            if (ServerMsg.message2 == 3)
            {
                PlayerControl.BuffText = PlayerControl.CooldownText;
                PlayerControl.TimerOfWriteBuff = 2;

                // Code 3 resets each owned spell's CurrentCooldown to its full Cooldown.
                foreach (var CurrentSpell in Player.PlayerSpellBook)
                {
                    if (CurrentSpell.IsHaveSpell)
                    {
                        CurrentSpell.Spell.CurrentCooldown = CurrentSpell.Spell.Cooldown;
                    }
                }
            }

            if (ServerMsg.message2 == 4)
            {
                PlayerControl.BuffText = PlayerControl.HealText;
                PlayerControl.TimerOfWriteBuff = 2;
            }

            if (ServerMsg.message2 == 5)
            {
                PlayerControl.BuffText = PlayerControl.MeanText;
                PlayerControl.TimerOfWriteBuff = 2;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void Teleport(NetworkMessage msg)
    {
        try
        {
            mPositionRotation ServerMsg = msg.ReadMessage<mPositionRotation>();

            foreach (var CurrEl in GameObjectCollections)
            {
                if (CurrEl.Id == ServerMsg.id)
                {
                    // Like move updates, a teleport raises messageCount, so SendCorrectPosition
                    // drops older snapshots.
                    if (messageCount < ServerMsg.MessageId)
                        messageCount = ServerMsg.MessageId;

                    if (CurrEl.Animate != null && CurrEl.Animation == "Run")
                    {
                        CurrEl.Animation = "Idle2";
                        CurrEl.Animate.Play("Idle2");
                    }
                    // All three positions are set to the same point, so neither movement pass in
                    // Update pulls the object back toward an old target.
                    CurrEl.NewPos = ServerMsg.pos;
                    CurrEl.NewCorrectPos = ServerMsg.pos;
                    CurrEl.Obj.transform.position = ServerMsg.pos;

                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void ContrSpell(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();

            // Destroys every non-character object except the one whose Id equals the message. The
            // list is cleaned afterwards with RemoveAll, because removing inside the foreach would
            // throw.
            foreach (var CurrEl in GameObjectCollections)
            {
                if(CurrEl.TypeNum != 0 && CurrEl.Id != ServerMsg.message)
                {
                    Destroy(CurrEl.Obj);
                }
            }
            GameObjectCollections.RemoveAll(x => x.TypeNum != 0 && x.Id != ServerMsg.message);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void DestroyPlObj(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();

            // Removes every object owned by the given connection, characters and spells alike,
            // using the same destroy-then-RemoveAll order.
            foreach (var CurrEl in GameObjectCollections)
            {
                if (CurrEl.ConnectionId == ServerMsg.message)
                {
                    Destroy(CurrEl.Obj);
                }
            }

            GameObjectCollections.RemoveAll(x => x.ConnectionId == ServerMsg.message);
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }
    #endregion

    /// <summary>
    /// Returns from a match to the menu: closes the room link if it is open, destroys all tracked
    /// objects, disables player control, enables MainMenu, resets the stun, start timer and life
    /// state, and switches to menu music. The main-server link is left as it is.
    /// </summary>
    public void ReloadClient()
    {
        if (ClientRS.isConnected)
        {
            ClientRS.Disconnect();
        }
        MainMenu.TmpDSost = 0;
        MainMenu.TmpCSost = 0;

        foreach (var CurrEl in GameObjectCollections)
        {
            Destroy(CurrEl.Obj);
        }

        // The list is cleared only after the loop, since clearing inside the foreach would throw.
        GameObjectCollections.Clear();
        PlayerControll.NewSpellCast = null;
        PlayerControl.enabled = false;
        GetComponent<MainMenu>().enabled = true;

        Player.IsStun = false;
        PlayerControll.StunTimmer = 0;
        PlayerControl.TimerOfStart = 3;
        PlayerControll.IsLife = true;

        // The menu track starts only when sound is enabled.
        if (MainMenu.isSound)
        {
            Audio.clip = Main;
            Audio.Play();
        }

        GC.Collect();
    }

    void ViewToPartyMember(NetworkMessage msg)
    {
        try
        {
            mIntMessage ServerMsg = msg.ReadMessage<mIntMessage>();
            
            foreach (var CurrEl in GameObjectCollections)
            {
                // The camera target switches to the given object and IsLife becomes false; the
                // loop does not break, so if ids repeated, the last match would win.
                if(CurrEl.Id == ServerMsg.message)
                {
                    PlayerControll.PlayerObject = CurrEl.Obj;
                    PlayerControll.IsLife = false;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void DisconnectFormRS(NetworkMessage msg)
    {
        try
        {
            // ReloadClient disconnects the room link only when it is connected; the Disconnect
            // call after it runs either way.
            ReloadClient();
            ClientRS.Disconnect();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }

    void SendCorrectPosition(NetworkMessage msg)
    {
        try
        {
            mObjectsSost ServerMsg = msg.ReadMessage<mObjectsSost>();

            // A snapshot is applied only if its id is newer than every move and snapshot seen so
            // far, and afterwards messageCount takes that id.
            if(ServerMsg.messageId > messageCount)
            {
                foreach (var item in ServerMsg.message)
                {
                    var NObj = GameObjectCollections.FirstOrDefault(x => x.Id == item.Id);
                    // Ids that are not in the list are skipped without error.
                    if(NObj != null)
                    {
                        NObj.NewCorrectPos = item.Pos;

                        // An error larger than 0.5 * Speed snaps the object into place and stops
                        // the gradual correction; e.g. with Speed 1 the threshold is 0.5, so a
                        // 0.8-unit gap snaps.
                        if (Math.Abs((item.Pos - NObj.Obj.transform.position).magnitude) > 0.5 * NObj.Speed)
                        {
                            NObj.Obj.transform.position = item.Pos;
                            NObj.CorrectSpeed = 0;
                            NObj.Dirrection = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            // Smaller errors are closed gradually: Dirrection becomes the unit
                            // vector toward the target and CorrectSpeed is distance / KoeffInter;
                            // e.g. a 0.4 gap with KoeffInter 2 gives 0.2 units per second. A zero
                            // gap leaves the previous values in place.
                            Vector3 Dirrection = item.Pos - NObj.Obj.transform.position;
                            float magnitude = Dirrection.magnitude;
                            if (magnitude != 0)
                            {
                                NObj.Dirrection = Dirrection / magnitude;
                                NObj.CorrectSpeed = magnitude / KoeffInter;
                            }
                        }
                    }
                }
                messageCount = ServerMsg.messageId;
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage { message = ex.ToString() });
        }
    }
}
