/*
 * Receives SDK results as string messages on a persistent GameObject and forwards login and reward
 * completions to SDKAdapter. InitCallback finds or creates that object under a lock and stores its
 * component in _instance.
 */
using UnityEngine;

public class SDKCallback : MonoBehaviour
{
    public static SDKCallback _instance;
    static object _lock = new object();
    public static SDKCallback InitCallback()
    {
        lock (_lock)
        {
            if (_instance == null)
            {
                var callback = GameObject.Find("(xmsdk_callback)");
                if (callback == null)
                {
                    callback = new GameObject("(xmsdk_callback)");
                    _instance = callback.AddComponent<SDKCallback>();
                    // A newly created object survives scene loads; a found one is used as is, and
                    // _instance stays null if it lacks this component.
                    DontDestroyOnLoad(_instance);
                }
                else
                    _instance = callback.GetComponent<SDKCallback>();

            }
            return _instance;
        }
    }

    public void LoginCallback(string jsonData)
    {
        Debug.Log("LoginCallback in unity");
        SDKAdapter.OnLoginEnd();
    }

    public void RewardCallback(string jsonData)
    {
        Debug.Log("RewardCallback in unity");
        SDKAdapter.OnRewardAdEnd();
    }
}
