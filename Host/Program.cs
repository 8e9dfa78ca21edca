// The start (not part of the game): does Unity's part and no more. It registers the scenes, loads the first
// one, Splash, and runs the frame loop at 60 frames a second of real time until the game quits
// (Application.Quit) or the program is stopped. The game's log (Debug.Log) goes to the console.
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Olympic.Host
{
    public static class Program
    {
        private const double FrameTime = 1.0 / 60.0;

        public static int Main()
        {
            SceneRoots.Register();
            Application.LoadLevel("Splash");

            Stopwatch clock = Stopwatch.StartNew();
            double last = -FrameTime;
            string scene = null;
            while (!EngineLoop.QuitRequested)
            {
                double now = clock.Elapsed.TotalSeconds;
                EngineLoop.Frame((float)(now - last));
                last = now;
                if (scene != Application.loadedLevelName)
                {
                    scene = Application.loadedLevelName;
                    System.Console.WriteLine("[{0:0.00} s] scene {1}", now, scene);
                }

                double wait = now + FrameTime - clock.Elapsed.TotalSeconds;
                if (wait > 0)
                {
                    Thread.Sleep((int)(wait * 1000));
                }
            }

            return 0;
        }
    }
}
