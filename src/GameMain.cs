/*
 * Boots the game as one persistent object that hosts the xLua runtime and forwards Unity's
 * lifecycle calls to global Lua functions. Awake keeps only the first instance and creates the Lua
 * environment. It runs LuaMain and caches the Lua globals Awake, Start, Update and others as
 * delegates. It then initialises DOTween and SDKAdapter before calling Lua's Awake. Lua modules
 * are read from Resources under Script/. Update ticks the Lua environment at most once per
 * GCInterval, and scene loads after the first are forwarded to Lua.
 */
using System;
using System.IO;
using UnityEngine;
using XLua;
using UnityEngine.SceneManagement;

public class GameMain : MonoBehaviour
{
    public static GameMain instance;
    static LuaEnv luaEnv;
    /// <summary>
    /// Both values are in seconds of Time.time and are shared by every instance.
    /// </summary>
    internal static float lastGCTime = 0;
    internal const float GCInterval = 1;//1 second 

    Action luaAwake;
    Action luaStart;
    Action luaUpdate;
    Action luaFixedUpdate;
    Action luaLateUpdate;
    Action luaOnDestroy;
    Action luaOnSceneLoadFinish;

    bool isFirstSceneLoadFinish = true;

    void Awake()
    {
        if (GameMain.instance == null)
        {
            GameMain.instance = this;
        }
        else
        {
            // A second copy destroys its whole GameObject and returns before any initialisation,
            // so only one Lua environment is created.
            DestroyImmediate(this.gameObject);
            return;
        }
        InitStandAlone();
        DontDestroyOnLoad(this);
        // InitLuaEnv must run before luaAwake is checked because it is what fills the cached
        // delegates.
        InitLuaEnv();
        DG.Tweening.DOTween.Init();
        InitOnLoadSceneFinish();
        SDKAdapter.Init();
        if (luaAwake != null)
        {
            luaAwake();
        }
    }

    void Start()
    {
        if (luaStart != null)
        {
            luaStart();
        }
    }
    void Update()
    {
        if (luaUpdate != null)
        {
            luaUpdate();
        }
        // Example: with GCInterval 1 and a tick at time 3.2, the next tick happens on the first
        // frame after 4.2.
        if (UnityEngine.Time.time - GameMain.lastGCTime > GameMain.GCInterval)
        {
            luaEnv.Tick();
            GameMain.lastGCTime = UnityEngine.Time.time;
        }
    }

    void FixedUpdate()
    {
        if (luaFixedUpdate != null)
        {
            luaFixedUpdate();
        }
    }
    void LateUpdate()
    {
        if (luaLateUpdate != null)
        {
            luaLateUpdate();
        }
    }
    void OnDestroy()
    {
        if (luaOnDestroy != null)
        {
            luaOnDestroy();
        }
        // Clearing the cached delegates after Lua's OnDestroy stops further forwarding from this
        // component.
        luaOnDestroy = null;
        luaFixedUpdate = null;
        luaLateUpdate = null;
        luaUpdate = null;
        luaStart = null;
        luaOnSceneLoadFinish = null;
    }

    public void LuaDoString(String lua)
    {
        luaEnv.DoString(lua, "GameMain_cs_LuaDoString", luaEnv.Global);    
    }

    void InitLuaEnv()
    {
        luaEnv = new LuaEnv();

        luaEnv.AddLoader(LuaLoader);

        luaEnv.DoString("require('LuaMain')", "LuaMain", luaEnv.Global);

        // These are read only after LuaMain has run, so LuaMain must define the functions as
        // globals.
        luaEnv.Global.Get("Awake", out luaAwake);
        luaEnv.Global.Get("Start", out luaStart);
        luaEnv.Global.Get("Update", out luaUpdate);
        luaEnv.Global.Get("FixedUpdate", out luaFixedUpdate);
        luaEnv.Global.Get("LateUpdate", out luaLateUpdate);
        luaEnv.Global.Get("OnDestroy", out luaOnDestroy);
        luaEnv.Global.Get("OnSceneLoadFinish", out luaOnSceneLoadFinish);
    }

    byte[] LuaLoader(ref string path)
    {
        // Dots in a module name become folders, e.g. 'ui.panel' becomes 'ui/panel.lua'; the new
        // path is written back through ref.
        path = path.Replace(".", "/") + ".lua";
        return LoadLuaFromResources("Script/" + path);
    }

    byte[] LoadLuaFromFile(string path)
    {
        return File.ReadAllBytes(path);
    }

    byte[] LoadLuaFromResources(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
        {
            Debug.Log("读取luac文件失败:" + path);
            // Returning null tells xLua that this loader did not find the module.
            return null;
        }
        Debug.Log("读取luac文件:" + textAsset.bytes.Length + "|" + path);
        return textAsset.bytes;
    }

    /// <summary>
    /// 监听场景加载完成
    /// </summary>
    void InitOnLoadSceneFinish()
    {
        SceneManager.sceneLoaded += OnLoadSceneFinish;
    }

    void OnLoadSceneFinish(Scene scene, LoadSceneMode mode)
    {
        // The first sceneLoaded event after subscribing is swallowed; only later loads reach Lua.
        if (isFirstSceneLoadFinish)
        {
            isFirstSceneLoadFinish = false;
            return;
        }
        if (luaOnSceneLoadFinish != null)
        {
            luaOnSceneLoadFinish();
        }
    }

    void InitStandAlone()
    {

    }
}
