/*
 * Implements the SDK calls by invoking same-named Java methods on the current Unity Android
 * activity, which the constructor fetches once. Both SDKCall helpers log any exception instead of
 * throwing it, and the generic one then returns default(T).
 */
using UnityEngine;
using System;

public class SDKInterfaceAndroid : SDKInterface
{
    private AndroidJavaObject activity;
    public SDKInterfaceAndroid()
    {
        // The using block releases the UnityPlayer class reference; only the activity object is
        // kept for later calls.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    private T SDKCall<T>(string method, params object[] param)
    {
        try
        {
           return activity.Call<T>(method, param);
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
         return default(T);
    }

   private void SDKCall(string method, params object[] param)
    {
        try
        {
            activity.Call(method, param);
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
    }

    public override void loadAD(string type)
    {
        Debug.LogError("call loadAD in unity");
        SDKCall("loadAD", type);
    }

    public override void submitLevel(int level)
    {
        Debug.LogError("call submitLevel in unity");
        SDKCall("submitLevel", level);
    }

    public override void login()
    {
        SDKCall("login");
    }
}
