using UnityEngine;

// The player's progress in the stages.
public static class ProfileStgData
{
    public static int currentBlock
    {
        get { return PlayerPrefs.GetInt("currentBlock", 0); }
    }
}
