// The game server's address.
public static class WebURLUtil
{
    public const string MAIN_SERVER = "http://gs.game.example/";
}
