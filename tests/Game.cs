/*
 * Gives each test suite one way to drive the game. Start resets static state and boots the host on
 * the instance's own temp save, and Restart boots again on that same file. Tap, Shows and Printed
 * send commands, read displayed lines and capture console text. Test parallelization is off for
 * the assembly because all of this shares static state.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using xLib;
using xLib.xProject;
using xLib.xStatic;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Boots the game through the example's host on a fresh save file.
    /// </summary>
    public abstract class Game
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temp file.
        /// </summary>
        protected readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

        protected MnSave Save => Singleton<MnSave>.ins;

        protected void Start()
        {
            // Setting the path drops the cached prefs. The resets below clear static mission,
            // pause and input values left over from an earlier test in this process.
            PlayerPrefs.path = path;
            MnMission.mode = 0;
            MnMission.asset = null;
            MnTime.isPaused = false;
            foreach (var key in new[] { "Vertical", "Gear", "Horizontal" })
                MnInput.KeySetValue(key, 0);
            Host.Boot();
            Host.Frames(1);
        }
        /// <summary>
        /// Starts again from the save file, as after a restart.
        /// </summary>
        protected void Restart()
        {
            // Only what Save wrote to the file comes back. Unlike Start, no static state is reset
            // and no frame runs.
            PlayerPrefs.path = path;
            Host.Boot();
        }
        /// <summary>
        /// A line the host rejects fails the test, with that line as the message.
        /// </summary>
        protected static void Tap(params string[] lines)
        {
            foreach (var line in lines)
                Assert.True(Host.Tap(line), line);
        }
        protected static bool Shows(string line)
        {
            return Host.Shown().Contains(line);
        }
        /// <summary>
        /// The stub Debug.Log writes to Console, so this captures the game's logs; the finally
        /// restores the real writer even if the action throws.
        /// </summary>
        protected static string Printed(Action action)
        {
            var console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return writer.ToString();
        }
    }
}
