using UnityEngine;

// The splash screen.
public class GameSplash : MonoBehaviour
{
    public static GameSplash INSTANCE;

    public MenuRealNameForSplash mRealName;

    void Awake()
    {
        // The last GameSplash to wake wins, and nothing clears it again.
        INSTANCE = this;
    }
}
