using UnityEngine;
using System;

// The menu's real-name form.
public class MenuRealName : MonoBehaviour
{
    public static bool isCloseEnable = true;
    public static Action onClickClose;

    public void Show()
    {
        Debug.Log("MenuRealName shows, close " + (isCloseEnable ? "enabled" : "disabled"));
    }

    void OnClickClose()
    {
        // While close is disabled the form stays open and onClickClose never runs.
        if (!isCloseEnable)
        {
            return;
        }
        Debug.Log("MenuRealName closed");
        if (onClickClose != null)
        {
            onClickClose();
        }
    }
}
