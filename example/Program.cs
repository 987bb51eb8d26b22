// The start: does the engine's part for the game's scripts. It starts the game server stand-in on this machine
// (or uses --url), loads the first scene, runs frames and prints what the game does: the requests and replies,
// and the panels, dialogs and menus it shows. When the login dialog asks for an account it plays as a guest.
using System;
using System.Collections.Generic;
using System.IO;
using UI;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string url = args.Length > 1 && args[0] == "--url" ? args[1] : null;
        // Every run is a fresh install: the device's PlayerPrefs (and the server's state) in a new folder.
        string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        GameServer.Server server = null;
        if (url == null)
        {
            string state = Path.Combine(folder, "server-state.json");
            server = new GameServer.Server(state, Path.Combine(AppContext.BaseDirectory, "data.json"));
            url = "http://127.0.0.1:" + server.Start(0) + "/";
        }
        PlayerPrefs.FilePath = Path.Combine(folder, "prefs.json");
        Host.Log = line => Console.WriteLine("  " + line);
        Scenes.Register(url);
        Console.WriteLine("game server: " + url + ", device data: " + folder);

        Host.LoadLevel(0);
        Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
        string level = null;
        bool guest = false;
        Host.RunUntil(() =>
        {
            if (Application.loadedLevelName != level)
            {
                level = Application.loadedLevelName;
                Console.WriteLine("scene: " + level);
            }
            foreach (GameObject panel in Scenes.Watched.ToArray())
            {
                bool active = panel && panel.activeInHierarchy;
                bool before;
                if (shown.TryGetValue(panel, out before) && before == active) continue;
                shown[panel] = active;
                if (active) Console.WriteLine("shown: " + panel.name);
            }
            if (!guest && AccountLoginController.instance && AccountLoginController.instance.LoginDialog.activeInHierarchy)
            {
                guest = true;
                Console.WriteLine("player: quick guest login");
                AccountLoginController.instance.LoginDialog.GetComponent<LoginDialogController>().QuicklyLogin();
            }
            return level == LogoController.MenuLevel && MenuUIManager.isLoadUIFinished;
        }, 20);
        Console.WriteLine("player " + UserAllInfo.allInfo.username + ": gold " + GameData.goldCount + ", diamonds " + GameData.diamondCount);
        foreach (Exception e in Host.Errors) Console.WriteLine("error: " + e);
        if (server != null) server.Stop();
    }
}
