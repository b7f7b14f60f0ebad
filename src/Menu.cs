using UnityEngine;

// The main menu and its screens.
public class Menu : MonoBehaviour
{
    public static Menu INSTANCE;

    public MenuRealName mRealName;
    public MenuMonthCard mMenuMonthCard;
    public WeaponMasterSales mWeaponMasterSales;

    void Awake()
    {
        INSTANCE = this;
    }
}
