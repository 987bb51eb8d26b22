using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh install: no objects, a new PlayerPrefs file, GameData read from it.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>The device's data folder (PlayerPrefs, the motor table's database).</summary>
    protected static string NewDeviceFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        return folder;
    }

    protected readonly string prefsPath = Path.Combine(NewDeviceFolder(), "prefs.json");

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.FilePath = prefsPath;
        GameData.Clear();
    }

    /// <summary>The game is closed and started again: objects gone, PlayerPrefs and GameData read back.</summary>
    protected void Restart()
    {
        Host.Reset();
        PlayerPrefs.FilePath = prefsPath;
        GameData.Clear();
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    protected static void Click(Component c)
    {
        UICamera.Click(c.gameObject);
    }

    public virtual void Dispose()
    {
        Host.Reset();
        Directory.Delete(Path.GetDirectoryName(prefsPath), true);
    }
}
