using UnityEngine;

// The build's switches.
public static class Constants
{
    /// <summary>
    /// Static and mutable: tests change these, and Game.Reset puts back these values.
    /// </summary>
    public static bool hasForcedRealName = true; //强制实名认证
    public static bool hasCustomRealName = false; //使用渠道自己的实名认证
    public static bool isTutorial = false;

    public static void ExitGame()
    {
        Application.Quit();
    }
}
