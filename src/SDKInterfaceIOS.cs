/*
 * Every SDK call has an empty body and does nothing.
 */
using UnityEngine;

public class SDKInterfaceIOS : SDKInterface
{
    public override void loadAD(string type)
    {
    }

    public override void submitLevel(int level)
    {
    }

    public override void login()
    {
    }
}
