// The start program: what Unity does for the game and no more. It points Resources at the game's
// data, builds the Init scene's objects that Client.Awake looks up (UIRoot with UIAttach and
// "Panel - HUD", the UI camera, the notification manager), adds BRAVANIA.Client and runs frames
// until the game quits (Application.Quit).
// Lines typed on standard input go to the game's console: CommandManager's own commands first,
// anything else to the core's GM commands (CoreProxy.SendGMCmd).
//
// Usage: Runner [--resources DIR] [--patch-server URL] [--frames N]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using BRAVANIA;

public static class Program
{
    public const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
        int frames = -1;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--resources": resources = args[i + 1]; break;
                case "--patch-server": AutoPatch.PatchServer = args[i + 1]; break;
                case "--frames": frames = int.Parse(args[i + 1]); break;
            }
        }

        Client client = StartClient(resources);

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
        });
        reader.IsBackground = true;
        reader.Start();

        for (int frame = 0; (frames < 0 || frame < frames) && !Application.QuitRequested; frame++)
        {
            string command;
            while (lines.TryDequeue(out command))
            {
                Console.WriteLine("> {0}", command);
                try
                {
                    Console.WriteLine(RunCommand(command) ? "ok" : "failed");
                }
                catch (Exception e)
                {
                    // As Unity does with a script's exception: log it and go on with the next frame.
                    Console.WriteLine("Exception: {0}", e);
                }
            }
            EngineLoop.RunFrame(FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
        }
        return 0;
    }

    /// <summary>
    /// Builds the Init scene and adds the client to it, as Unity loads the first scene.
    /// </summary>
    public static Client StartClient(string resources)
    {
        Resources.RootPath = resources;

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.tag = "UIRoot";
        new GameObject("UIAttach").transform.parent = uiRoot.transform;
        new GameObject("Panel - HUD").transform.parent = uiRoot.transform;

        GameObject uiCamera = new GameObject("Camera");
        uiCamera.tag = "UICamera";
        uiCamera.AddComponent<Camera>();
        uiCamera.transform.parent = uiRoot.transform;

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<GameCamera>();

        new GameObject("NotificationManager").AddComponent<BRAVANIA.Manager.NotificationManager>();

        return new GameObject("Client").AddComponent<Client>();
    }

    /// <summary>
    /// A typed console line: the debug console's commands, else a GM command for the core.
    /// </summary>
    public static bool RunCommand(string command)
    {
        if (string.IsNullOrEmpty(command))
        {
            return false;
        }
        string word = command.Split(' ')[0];
        bool isConsoleCommand = null != typeof(CommandManager).GetMethod("On" + word,
            System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
        if (isConsoleCommand)
        {
            return null != CommandManager.Instance && CommandManager.Instance.ParseCommand(command);
        }
        if (null == GameCore.CSingletonCore.Instance().Core)
        {
            return false;
        }
        CoreProxy.SendGMCmd(command);
        return true;
    }
}
