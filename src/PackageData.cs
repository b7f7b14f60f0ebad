// A sale package.
public class PackageData
{
    /// <summary>
    /// Used in the PlayerPrefs key "PackageBought_" + index.
    /// </summary>
    public int packageIndex;
    public bool isTop; //顶级礼包

    public PackageData(int packageIndex, bool isTop)
    {
        this.packageIndex = packageIndex;
        this.isTop = isTop;
    }
}
