/*
 * Boots GameMain through Engine.BootGameMain and checks, mostly by the lines written to the
 * console, that scene loads, frame hooks, the GC tick, require from Resources and the SDK calls
 * reach Lua or the Android activity. GameMain.instance, Time, sceneLoaded and the live objects are
 * static and carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Engine;

public class GameMainTests
{
    [Fact]
    public void LaunchLoadsMainSceneOnce()
    {
        // Both launchers are added while subscribed, yet only one MainScene load may be raised.
        List<string> loaded = new List<string>();
        Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded.Add(scene.name);
        SceneManager.sceneLoaded += onLoaded;
        new GameObject("Launch 1").AddComponent<LaunchMainScene>();
        new GameObject("Launch 2").AddComponent<LaunchMainScene>();
        SceneManager.sceneLoaded -= onLoaded;
        Assert.Equal(new[] { "MainScene" }, loaded);
    }

    [Fact]
    public void BootRunsLuaMainOnceAndSetsUpTheSdk()
    {
        // The boot must log the read of Script/LuaMain.lua and an Awake line, and must create the
        // (xmsdk_callback) object that SDK answers are sent to.
        string[] output = Output(() => BootGameMain());
        Assert.Contains(output, line => line.StartsWith("读取luac文件:") && line.EndsWith("|Script/LuaMain.lua"));
        Assert.Contains("Awake", output);
        Assert.NotNull(GameObject.Find("(xmsdk_callback)"));

        GameMain first = GameMain.instance;
        // A second GameMain writes nothing, its own GameObject is destroyed, and the first stays
        // the instance.
        Assert.Empty(Output(() => new GameObject("GameMain 2").AddComponent<GameMain>()));
        Assert.Null(GameObject.Find("GameMain 2"));
        Assert.Same(first, GameMain.instance);
    }

    [Fact]
    public void FrameHooksRunUntilDestroyAndTickWaitsForGCInterval()
    {
        GameObject go = BootGameMain();
        Assert.Equal(new[] { "Start", "Update", "FixedUpdate", "LateUpdate" }, Output(() =>
        {
            go.SendMessage("Start");
            go.SendMessage("Update");
            go.SendMessage("FixedUpdate");
            go.SendMessage("LateUpdate");
        }));

        // With lastGCTime 0, reaching exactly GCInterval does not tick, so more than the interval
        // must pass. At 1.5 it ticks, so GCInterval must be below 1.5, and lastGCTime takes the
        // current time.
        GameMain.lastGCTime = 0;
        Time.time = GameMain.GCInterval;
        go.SendMessage("Update");
        Assert.Equal(0, GameMain.lastGCTime);
        Time.time = 1.5f;
        go.SendMessage("Update");
        Assert.Equal(1.5f, GameMain.lastGCTime);

        // After this load, Destroy writes only OnDestroy, and a later scene load reaches nothing.
        SceneManager.LoadScene("MainScene");
        Assert.Equal(new[] { "OnDestroy" }, Output(() => UnityEngine.Object.Destroy(go)));
        Assert.Empty(Output(() => SceneManager.LoadScene("Level")));
    }

    [Fact]
    public void FirstSceneLoadIsSkippedAndLaterOnesReachLua()
    {
        BootGameMain();
        // The first load after boot is skipped; the second must write OnSceneLoadFinish.
        Assert.Empty(Output(() => SceneManager.LoadScene("MainScene")));
        Assert.Equal(new[] { "OnSceneLoadFinish" }, Output(() => SceneManager.LoadScene("Level")));
    }

    [Fact]
    public void LuaDoStringRunsInGlobalsAndRequiresFromResources()
    {
        BootGameMain();
        // require('a.b') turns the dots into folders under Script/ and adds .lua, and
        // Resources.Load adds .txt, so the file is b.lua.txt.
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Script", "a");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "b.lua.txt"), "return 'module a.b'");
        GameMain.instance.LuaDoString("ab = require('a.b')");
        Assert.Equal(new[] { "module a.b" }, Output(() => GameMain.instance.LuaDoString("print(ab)")));

        Exception error = null;
        // For a missing module the loader logs the failed path and returns nothing, so Lua's own
        // searchers also fail and require throws.
        string[] output = Output(() => error = Record.Exception(() => GameMain.instance.LuaDoString("require('ui.missing')")));
        Assert.Contains("读取luac文件失败:Script/ui/missing.lua", output);
        Assert.Contains("module 'ui.missing' not found", error.Message);
    }

    [Fact]
    public void LoginReachesTheActivityAndItsCallbackReachesLua()
    {
        BootGameMain();
        Assert.Contains("activity.login()", Output(() => SDKInterface.Instance.login()));
        // The answer is sent to the callback object with SendMessage, as the Java side would send
        // it, and must write OnLoginEnd.
        Assert.Contains("OnLoginEnd", Output(() => GameObject.Find("(xmsdk_callback)").SendMessage("LoginCallback", "{}")));
    }

    [Fact]
    public void RewardAdReachesTheActivityAndItsCallbackReachesLua()
    {
        BootGameMain();
        Assert.Contains("activity.loadAD(video)", Output(() => SDKInterface.Instance.loadAD("video")));
        Assert.Contains("OnRewardAdEnd", Output(() => GameObject.Find("(xmsdk_callback)").SendMessage("RewardCallback", "{}")));
        // The default interface answers at once without an activity, and the iOS one is expected
        // to write nothing.
        Assert.Contains("OnRewardAdEnd", Output(() => new SDKInterfaceDefault().loadAD("video")));
        Assert.Empty(Output(() => new SDKInterfaceIOS().loadAD("video")));
    }

    [Fact]
    public void SubmitLevelReachesTheActivity()
    {
        // No boot is needed here: the call only reaches the activity, which logs the method name
        // and its arguments.
        Assert.Contains("activity.submitLevel(3)", Output(() => SDKInterface.Instance.submitLevel(3)));
    }
}
