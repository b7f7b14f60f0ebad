using UnityEngine;
using System;

// The player and their real-name state, kept in PlayerPrefs.
public static class Profile
{
    /// <summary>
    /// Field initializers run before the static constructor, so userID is read first and only then
    /// replaced by a new GUID when empty.
    /// </summary>
    public static string userID = PlayerPrefs.GetString("userID", string.Empty);
    public static bool isUserLogin = PlayerPrefs.GetInt("isUserLogin", 0) == 1; //实名认证已通过
    public static bool isUserVerifying = PlayerPrefs.GetInt("isUserVerifying", 0) == 1; //实名认证处理中
    public static int bornYear = PlayerPrefs.GetInt("bornYear", 0);
    public static int cachedPersonBornYear = PlayerPrefs.GetInt("cachedPersonBornYear", 0); //认证中的出生年份
    public static string verifyAI = PlayerPrefs.GetString("verifyAI", string.Empty);
    public static string verifyPI = PlayerPrefs.GetString("verifyPI", string.Empty);

    static Profile()
    {
        if (string.IsNullOrEmpty(userID))
        {
            userID = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("userID", userID);
        }
    }

    public static bool isLoginOrVerifying
    {
        get { return isUserLogin || isUserVerifying; }
    }

    /// <summary>
    /// Changes to the fields stay in memory until this writes all six keys together.
    /// </summary>
    public static void UpdateRealName()
    {
        PlayerPrefs.SetInt("isUserLogin", isUserLogin ? 1 : 0);
        PlayerPrefs.SetInt("isUserVerifying", isUserVerifying ? 1 : 0);
        PlayerPrefs.SetInt("bornYear", bornYear);
        PlayerPrefs.SetInt("cachedPersonBornYear", cachedPersonBornYear);
        PlayerPrefs.SetString("verifyAI", verifyAI);
        PlayerPrefs.SetString("verifyPI", verifyPI);
    }
}
