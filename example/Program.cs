using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. Builds the scene, points the game at the main
/// server given on the command line (default 127.0.0.1 and MainClient.ConnectPort), runs 50 frames
/// a second until standard input ends, and takes its commands as input:
///   click X Y      left click released at screen pixel X, Y (from the top-left, as rects are listed)
///   type TEXT      keys into the focused text field
///   wait SECONDS   runs frames before the next command
///   screen         prints the last frame's GUI calls, then the active objects
/// </summary>
public static class Program
{
    const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        GameScene.Build();
        MainClient.ConnectIP = args.Length > 0 ? args[0] : "127.0.0.1";
        MainClient.ConnectPort = args.Length > 1 ? int.Parse(args[1]) : MainClient.ConnectPort;

        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        for (long frame = 1; ; frame++)
        {
            Vector2? click = null;
            string typed = null;
            bool print = false;
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                if (commands.TryTake(out string command))
                {
                    string[] words = command.Trim().Split(' ', 2);
                    string rest = words.Length > 1 ? words[1] : "";
                    switch (words[0])
                    {
                        case "click":
                            string[] xy = rest.Split(' ');
                            click = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
                            break;
                        case "type":
                            typed = rest;
                            break;
                        case "wait":
                            waitUntil = clock.Elapsed.TotalSeconds + double.Parse(rest);
                            break;
                        case "screen":
                            print = true;
                            break;
                    }
                }
                else if (commands.IsCompleted)
                    break;
            }
            Host.Frame(FrameTime, click, typed);
            if (print)
                PrintScreen();
            int ahead = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
    }

    static void PrintScreen()
    {
        Console.WriteLine("--- screen");
        foreach (GuiCall call in Host.LastGui)
            Console.WriteLine(call);
        Console.WriteLine("--- objects");
        foreach (GameObject obj in Host.ActiveObjects)
        {
            string line = obj.name + " " + obj.transform.position;
            TextMesh text = obj.GetComponent<TextMesh>();
            Animation animation = obj.GetComponent<Animation>();
            AudioSource audio = obj.GetComponent<AudioSource>();
            if (text != null)
                line += " text \"" + text.text + "\"";
            if (animation?.playing != null)
                line += " animation " + animation.playing;
            if (audio?.playing != null)
                line += " playing " + audio.playing.name;
            Console.WriteLine(line);
        }
        Console.WriteLine("---");
    }
}
