using UnityEngine;
using System;

// The bridge to the Android activity. Off the device it logs the request.
public class ActivityMessage : MonoBehaviour
{
    public static ActivityMessage INSTANCE;

    void Awake()
    {
        INSTANCE = this;
    }

    public void SendClickRequest(string type, object activity, Action<string> onSuccess, Action<string> onFail, Action<string> onCancel)
    {
        Debug.Log("EXE: SendClickRequest -> type:" + type);
    }
}
