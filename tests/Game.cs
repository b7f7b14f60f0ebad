using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the example does, with the server stand-in as its proxy. The tests share static state.
public static class Game
{
    /// <summary>
    /// Holds the server's verifications, switches and uploads files.
    /// </summary>
    static string dir = Directory.CreateTempSubdirectory().FullName;
    static StringWriter log;

    static Game()
    {
        // Must be set before the first request, because .NET reads the proxy environment once.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9185");
        // ai-done is finished with its PI and ai-pending is still pending. Any other AI is unknown
        // to the server.
        File.WriteAllText(Path.Combine(dir, "verifications"), "ai-done pi-done\nai-pending\n");
        new Thread(() => Server.Main(new string[] { Path.Combine(dir, "verifications"), Path.Combine(dir, "switches"), Path.Combine(dir, "uploads") })) { IsBackground = true }.Start();
        // Waits up to about 5 s (100 x 50 ms) for the server to accept connections, then goes on
        // regardless.
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", 9185).Dispose();
                break;
            }
            catch (SocketException)
            {
                Thread.Sleep(50);
            }
        }
    }

    public static string Log
    {
        get { return log.ToString(); }
    }

    // A new player: unverified, nothing kept, switches "1111", as a new start of the game.
    public static void Reset()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Switches("1111");
        File.Delete(Path.Combine(dir, "uploads"));
        // Tests that quit leave isPlaying false, so each test starts playing again.
        Application.isPlaying = true;
        CIOSRoot.isInit = false;
        NewPromotion.firstLauch = true;
        Constants.hasForcedRealName = true;
        Constants.hasCustomRealName = false;
        Profile.isUserLogin = false;
        Profile.isUserVerifying = false;
        Profile.bornYear = 2000;
        Profile.verifyPI = string.Empty;
        // Tests search the console output. A new writer per test keeps earlier tests' text out.
        log = new StringWriter();
        Console.SetOut(log);
    }

    public static void Start()
    {
        Engine.Clear();
        new GameObject("GameRoot").AddComponent<GameRoot>();
    }

    public static void Player(int age)
    {
        Profile.isUserLogin = true;
        Profile.bornYear = DateTime.Now.Year - age;
    }

    // The local time's hour, through the time zone.
    public static void Hour(int hour)
    {
        // The offset from UTC is folded into -9..14. With UTC 20 and hour 7, ((7-20)%24+24)%24 =
        // 11.
        int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
        offset = offset > 14 ? offset - 24 : offset;
        // Etc/GMT names have inverted signs: Etc/GMT-11 is UTC+11.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
        // Drops the cached local zone so DateTime.Now follows the new TZ.
        TimeZoneInfo.ClearCachedData();
    }

    public static void PlayedToday(int minutes)
    {
        PlayerPrefs.SetString("RN_lastGameDate", DateTime.Now.ToString());
        PlayerPrefs.SetInt("RN_oneDayPlayTime", minutes);
    }

    public static void Switches(string text)
    {
        string path = Path.Combine(dir, "switches");
        // With no switches file, the server's switch query fails.
        if (text == null)
        {
            File.Delete(path);
        }
        else
        {
            File.WriteAllText(path, text);
        }
    }

    public static string[] Uploads()
    {
        string path = Path.Combine(dir, "uploads");
        return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    public static bool RunUntil(Func<bool> done, float seconds = 5)
    {
        float end = Time.realtimeSinceStartup + seconds;
        // Runs frames with 1 ms pauses. The final done() call lets a late success still count.
        while (!done() && Time.realtimeSinceStartup < end)
        {
            Engine.Frame();
            Thread.Sleep(1);
        }
        return done();
    }

    public static void Click(string objectName, string method)
    {
        GameObject.Find(objectName).SendMessage(method);
    }
}
