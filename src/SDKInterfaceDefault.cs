/*
 * Logs each call. loadAD immediately reports a reward through SDKCallback, which needs
 * InitCallback to have set _instance first.
 */
using UnityEngine;

public class SDKInterfaceDefault : SDKInterface
{
    public override void loadAD(string type)
    {
        Debug.Log("loadAD in SDKInterfaceDefault");
        Callback();
    }

    private void Callback()
    {
        Debug.Log("非Android / iOS下直接返回广告成功");
        SDKCallback._instance.RewardCallback("");
    }

    public override void submitLevel(int level)
    {
        Debug.Log("submitLevel in SDKInterfaceDefault");
    }

    public override void login()
    {
        Debug.Log("login in SDKInterfaceDefault");
    }
}
