using UnityEngine;
using System.Collections.Generic;

// The sale packages: each available until bought (PlayerPrefs "PackageBought_" + index = 1).
public static class PackageDatas
{
    private static PackageData[] packages =
    {
        new PackageData(14, false),
        new PackageData(15, false),
        new PackageData(18, false),
        new PackageData(21, true),
        new PackageData(22, true),
        new PackageData(23, true)
    };

    private static System.Random random = new System.Random();

    public static List<PackageData> GetAvailablePackages()
    {
        // Reads PlayerPrefs on every call, so a purchase takes effect at once.
        return new List<PackageData>(packages).FindAll(p => PlayerPrefs.GetInt("PackageBought_" + p.packageIndex, 0) == 0);
    }

    public static int RandomTopPackage()
    {
        List<PackageData> top = GetAvailablePackages().FindAll(p => p.isTop);
        // Gives 0 when every top package is bought. Otherwise it gives 21, 22 or 23 at random.
        return top.Count == 0 ? 0 : top[random.Next(top.Count)].packageIndex;
    }
}
