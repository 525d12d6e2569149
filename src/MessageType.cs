/*
 * Holds the numeric message identifiers as short values in one static class, so each kind of
 * network message can be referred to by name instead of by a bare number. The identifiers fall
 * into two blocks, 1000 to 1042 and 3000 to 3019, and each block skips some values, such as 1022
 * to 1024, 1030, 3003 and 3011.
 */
using UnityEngine;
/// <summary>
/// The members are static fields, not const, so they are not compile-time constants: they cannot be
/// used as case labels in a switch, and any code may reassign them at run time.
/// </summary>
static public class MessageType
{
    public static short HelloClient = 1000;
    public static short HelloServer = 1001;
    public static short TransferPlayer = 1002;
    public static short SendAboutErrorToServer = 1003;
    public static short LoginRegistrationFailed = 1004;
    public static short DisconnectPlayer = 1005;
    public static short LosePoints = 1006;
    public static short SendMessage = 1007;
    public static short ChangeCharacteristic = 1008;
    public static short ChangeItem = 1009;
    public static short ByItem = 1010;
    public static short BySpell = 1011;
    public static short SellCrystals = 1012;
    public static short Top10 = 1013;
    public static short SendTop10 = 1014;
    public static short News = 1015;
    public static short SendNews = 1016;
    public static short AddFriend = 1017;
    public static short RequestFriend = 1018;
    public static short RequestFriendSuccess = 1019;
    public static short SendFriendsOnline = 1020;
    public static short DeleteFriend = 1021;
    public static short Party = 1025;
    public static short RequestParty = 1026;
    public static short RequestPartySuccess = 1027;
    public static short SendPartyIdAndMember = 1028;
    public static short LeaveTheParty = 1029;
    public static short SendMessageToServer = 1031;
    public static short SendMessageToClient = 1032;
    public static short ChangeSpell = 1033;
    public static short StartBattle = 1034;
    public static short StartSearch = 1035;
    public static short LeaveTheSearch = 1036;
    public static short RequestStartGame = 1038;
    public static short LeaveTheSearchAndRemoveParty = 1042;

    /// <summary>
    /// The second block starts at 3000, so none of its numbers overlap the first block.
    /// </summary>
    public static short HelloClientImRoomServer = 3000;
    public static short HelloRoomServer = 3001;
    public static short NetworkInstanite = 3002;
    public static short StartGame = 3004;

    public static short SendPositionRotation = 3006;
    public static short SendPosition = 3007;
    public static short CreateObjRequest = 3008;
    public static short SendHPMP = 3009;
    public static short DestroyObject = 3010;

    public static short MagicImpact = 3012;
    public static short Teleport = 3013;
    public static short ContrSpell = 3014;
    public static short DestroyPlObj = 3015;
    public static short ViewToPartyMember = 3016;
    public static short DisconnectFormRS = 3018;
    public static short SendCorrectPosition = 3019;
}
