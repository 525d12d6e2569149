/// <summary>
/// The menu's current state: DSost picks the group of screens, CSost the screen in it.
/// </summary>
static public class GameSost
{
    public static int DSost = 0;
    public static int CSost = 0;
}
