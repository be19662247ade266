// Stand-in for the Unity player's start: `Player [--prefs DIR] [--scene NAME]`; one command a line on standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        string firstScene = "Boot";
        for (int i = 0; i + 1 < args.Length; ++i)
        {
            if (args[i] == "--prefs") UnityEngine.Engine.PersistentDataPath = args[i + 1];
            if (args[i] == "--scene") firstScene = args[i + 1];
        }
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
            lines.Enqueue("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        PlayerHost host = new PlayerHost(false);
        host.Start(firstScene);
        while (!host.Quit)
        {
            host.Run(PlayerHost.FrameTime);
            while (!host.Quit && lines.TryDequeue(out string command))
            {
                string output = host.Execute(command);
                if (output.Length > 0) Console.WriteLine(output);
            }
        }
        return 0;
    }
}
