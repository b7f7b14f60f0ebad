using UnityEngine;

// What the game's scene would hold: the game's objects, each on a GameObject named after its class.
public class GameRoot : MonoBehaviour
{
    void Awake()
    {
        Make<AudioManager>();
        Make<ShareManager>();
        Make<MessageBox>();
        Make<ActivityMessage>();
        Make<MonthCardController>();
        Menu menu = Make<Menu>();
        menu.mRealName = Make<MenuRealName>();
        menu.mMenuMonthCard = Make<MenuMonthCard>();
        menu.mWeaponMasterSales = Make<WeaponMasterSales>();
        Make<GameSplash>().mRealName = Make<MenuRealNameForSplash>();
        Make<CIOSRoot>();
        Make<RealNameController>();
        RealNameController.canUpdateLogic = true;
    }

    static T Make<T>() where T : MonoBehaviour, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
