/// <summary>
/// Sets up the SDK's callback object and hands the SDK's results on to the Lua globals of the same
/// names. A function that Lua does not define is skipped, as GameMain skips its hooks.
/// </summary>
public class SDKAdapter
{
    public static void Init()
    {
        SDKCallback.InitCallback();
    }

    public static void OnLoginEnd()
    {
        CallLua("OnLoginEnd");
    }

    public static void OnRewardAdEnd()
    {
        CallLua("OnRewardAdEnd");
    }

    static void CallLua(string function)
    {
        GameMain.instance.LuaDoString("if " + function + " then " + function + "() end");
    }
}
