using UnityEngine;
using System;
using System.Collections.Concurrent;
using System.Threading;

// The engine's part and no more: GameRoot on a new GameObject, then frames until standard input ends or the game quits.
// Each input line "Object Method [argument]" is sent as GameObject.Find(Object).SendMessage(Method[, argument]),
// as the iOS side's UnitySendMessage and the screens' buttons reach the game; "pause" and "resume" send OnApplicationPause.
public class Program
{
    static void Main()
    {
        BlockingCollection<string> input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                input.Add(line);
            }
            input.CompleteAdding();
        }) { IsBackground = true }.Start();

        new GameObject("GameRoot").AddComponent<GameRoot>();
        while (Application.isPlaying && !input.IsCompleted)
        {
            string line;
            while (input.TryTake(out line))
            {
                Send(line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
            }
            Engine.Frame();
            Thread.Sleep(10);
        }
    }

    static void Send(string[] words)
    {
        if (words.Length == 1 && (words[0] == "pause" || words[0] == "resume"))
        {
            Engine.Pause(words[0] == "pause");
            return;
        }
        GameObject target = words.Length > 1 ? GameObject.Find(words[0]) : null;
        if (target == null)
        {
            Console.WriteLine("usage: Object Method [argument] | pause | resume");
            return;
        }
        target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
    }
}
