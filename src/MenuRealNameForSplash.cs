using UnityEngine;
using System;

// The splash's real-name form: the sign-in service calls onVerifySuccess or onVerifyPending.
public class MenuRealNameForSplash : MonoBehaviour
{
    public static Action onVerifySuccess;
    public static Action onVerifyPending;

    public void Show()
    {
        Debug.Log("MenuRealNameForSplash shows");
    }
}
