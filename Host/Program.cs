// The start (not part of the game): does Unity's part and no more. It registers the scenes and prefabs,
// loads the first scene, Splash, and runs the frame loop at 60 frames a second of real time until the game
// quits (Application.Quit) or the program is stopped. Between frames it takes the player's commands from
// standard input (see Commands). The game's log (Debug.Log) goes to the console.
using System.Collections.Concurrent;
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
            Prefabs.Register();
            LocalPushStandIn.Register();
            Application.LoadLevel("Splash");

            Commands commands = new Commands(System.Console.Out);
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = System.Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            });
            reader.IsBackground = true;
            reader.Start();

            Stopwatch clock = Stopwatch.StartNew();
            double last = -FrameTime;
            string scene = null;
            while (!EngineLoop.QuitRequested)
            {
                double now = clock.Elapsed.TotalSeconds;
                float deltaTime = (float)(now - last);
                last = now;
                commands.BeforeFrame(deltaTime);
                EngineLoop.Frame(deltaTime);
                if (scene != Application.loadedLevelName)
                {
                    scene = Application.loadedLevelName;
                    System.Console.WriteLine("[{0:0.00} s] scene {1}", Time.realtimeSinceStartup, scene);
                }

                string command;
                if (!commands.IsBusy && lines.TryTake(out command))
                {
                    commands.Execute(command);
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
