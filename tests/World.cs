/*
 * Builds each test's world from scratch. Every load deletes the previous temporary folder and
 * copies the shipped Resources into a new one. It then points dataPath and persistentDataPath
 * there and resets isEditor and timeScale. Console output is captured for said. After registering
 * the scenes with the given fields, it loads the named scene and runs one frame. All of this is
 * static, shared state, so parallel test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A scene built by the start's own builders, with its stores and settings in a temporary folder.</summary>
public static class World
{
    /// <summary>
    /// Read once, before any load repoints dataPath, so every load copies the original Resources
    /// and not a previous test's edits.
    /// </summary>
    static readonly string shipped = Application.dataPath;
    static string dir;
    public static StringWriter output;

    public static void load(string scene, params string[] gmFields)
    {
        if (dir != null)
            Directory.Delete(dir, true);
        dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(dir + "/Resources");
        foreach (string file in Directory.GetFiles(shipped + "/Resources"))
            File.Copy(file, dir + "/Resources/" + Path.GetFileName(file));
        Application.dataPath = dir;
        Application.persistentDataPath = dir + "/persistent";
        Application.isEditor = false;
        Time.timeScale = 1;
        output = new StringWriter();
        Console.SetOut(output);
        Scenes.register(gmFields);
        SceneManager.LoadScene(scene);
        Host.frame(Program.Step);
    }

    public static void run(params string[] commands)
    {
        foreach (string command in commands)
            Program.run(command);
    }

    public static GameObject find(string name)
    {
        // Only objects active in the hierarchy count, so a hidden screen looks absent.
        return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    /// <summary>What was printed since the last call.</summary>
    public static string said()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }
}
