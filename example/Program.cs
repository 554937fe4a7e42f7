/*
 * Runs the example from a console. It optionally points PlayerPrefs at a save path, prints any
 * broadcast of the listened messages, and boots the host and runs one frame. After that it reads
 * lines until input ends, passing each to Host.Tap and printing the level state afterwards.
 */
using System;
using UnityEngine;
using xLib;
using xLib.xProject;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument, if given, becomes the PlayerPrefs save path.
            if (args.Length > 0)
                PlayerPrefs.path = args[0];
            foreach (var message in new[] { "Gyro", "SteeringWheel", "Button", "Hardware", "OnImpact" })
                Messenger.AddListener(message, () => Console.WriteLine("broadcast: " + message));
            Messenger<bool>.AddListener("refPopMission", value => Console.WriteLine("broadcast: refPopMission " + value));
            Host.Boot();
            Host.Frames(1);
            Show();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    // For an unknown word it prints the word list and skips the state dump. If a
                    // tap throws, only the exception's type and message are printed, and the state
                    // is still shown.
                    if (!Host.Tap(line))
                    {
                        Console.WriteLine("Words: " + string.Join(", ", Host.Taps.Keys) + " (one word and a number or name)");
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.GetType().Name + ": " + e.Message);
                }
                Show();
            }
        }
        static void Show()
        {
            Console.WriteLine("== level " + MnLoader.loadedLevel + ", cash " + Singleton<MnSave>.ins.player.Cash);
            // Car figures are printed only on level 4, where the mission and avatar are built.
            if (MnLoader.loadedLevel == 4)
            {
                var mission = Singleton<MnMission>.ins;
                Console.WriteLine($"  car: speed {Singleton<MnAvatar>.ins.controller.speed:F1}, top {mission.speedMax:F1}, distance {mission.distance:F2}, time {mission.time:F1}, penalty {mission.penalty}");
            }
            foreach (var line in Host.Shown())
                Console.WriteLine("  " + line);
        }
    }
}
