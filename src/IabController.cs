// The store's part of the game server queries: the platform and the player.
public static class IabController
{
    public static string URLAddString()
    {
        return "ios&uid=" + Profile.userID;
    }
}
