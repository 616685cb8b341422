/*
 * Abstract SDK facade for ad, level and login calls; Instance creates an SDKInterfaceAndroid on
 * first access and returns that one afterwards.
 */
using UnityEngine;

public abstract class SDKInterface
{
    private static SDKInterface _instance;
    public static SDKInterface Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SDKInterfaceAndroid();
            }
            return _instance;
        }
    }

    public abstract void loadAD(string type);

    public abstract void submitLevel(int level);

    public abstract void login();
}
