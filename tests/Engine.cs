using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's statics (live objects, Time, sceneLoaded, GameMain.instance) are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Does the engine's part for the tests, through the stand-ins.</summary>
static class Engine
{
    /// <summary>The lines that Debug.Log and Lua's print wrote while the action ran.</summary>
    public static string[] Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>Destroys the running GameMain, if any, and boots a new one.</summary>
    public static GameObject BootGameMain()
    {
        if (GameMain.instance != null)
            UnityEngine.Object.Destroy(GameMain.instance.gameObject);
        GameObject go = new GameObject("GameMain");
        go.AddComponent<GameMain>();
        return go;
    }
}
