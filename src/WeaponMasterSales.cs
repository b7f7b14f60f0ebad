using UnityEngine;
using System;

// The sale screen of one package.
public class WeaponMasterSales : MonoBehaviour
{
    public static Action hideEndAction;

    public int packageIndex;

    public void Show()
    {
        Debug.Log("WeaponMasterSales shows package " + packageIndex);
    }

    void OnClickClose()
    {
        Debug.Log("WeaponMasterSales closed");
        // Cleared before the call, so a second close does not run it again.
        Action endAct = hideEndAction;
        hideEndAction = null;
        if (endAct != null)
        {
            endAct();
        }
    }
}
