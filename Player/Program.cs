using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Player
{
    /// <summary>Does the Unity host's part: creates the first scene's objects and runs frames.</summary>
    public static class Program
    {
        /// <summary>
        /// Starts the client (the game's server must be up at the address of its config) and runs
        /// it until it shows the player's base or the reload dialog; exits 0 on the base.
        /// Argument: the seconds to wait at most (60).
        /// </summary>
        public static int Main(string[] args)
        {
            var seconds = args.Length > 0 ? int.Parse(args[0]) : 60;

            EngineLoop.LoadLevel = level => FirstScene.Create();
            try
            {
                FirstScene.Create();
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine(e.Message);
                return 2;
            }

            var report = Play(TimeSpan.FromSeconds(seconds));
            Console.WriteLine(report);
            return report.StartsWith(BaseShown) ? 0 : 1;
        }

        public const string BaseShown = "Base shown";
        public const string ReloadDialog = "Reload dialog";

        /// <summary>
        /// Runs frames at the engine's frame rate in real time (the server answers in real time)
        /// until the game reports where it is: its base with the local screen, or the error
        /// dialog on the top canvas that reloads it. Returns that report, or a timeout's.
        /// </summary>
        public static string Play(TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < timeout)
            {
                EngineLoop.RunFrame();

                var report = Report();
                if (report != null)
                {
                    return report;
                }
                Thread.Sleep(TimeSpan.FromSeconds(EngineLoop.FrameLength));
            }
            return "No state reported in " + timeout.TotalSeconds + " s (game state " + GameState() + ")";
        }

        private static string Report()
        {
            var topCanvas = GameObject.Find("TopCanvas");
            var dialog = (Component)UnityEngine.Object.FindObjectOfType(FirstScene.ClientType("Rambo.Gui.Controllers.SimpleDialog"));
            if (dialog != null && topCanvas != null && dialog.transform.parent == topCanvas.transform)
            {
                return ReloadDialog + " (game state " + GameState() + ")";
            }

            var screenLocal = UnityEngine.Object.FindObjectOfType(FirstScene.ClientType("Rambo.Gui.Controllers.ScreenLocal"));
            var screenMain = UnityEngine.Object.FindObjectOfType(FirstScene.ClientType("Rambo.Gui.Controllers.ScreenMain"));
            if (screenLocal != null && screenMain != null && GameState() == "Location")
            {
                return BaseShown + " (game state Location)";
            }
            return null;
        }

        private static string GameState()
        {
            var state = FirstScene.ClientType("Rambo.GameStateManager").GetProperty("GameState").GetValue(null);
            return state != null ? state.ToString() : "none";
        }
    }
}
