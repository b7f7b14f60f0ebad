using UnityEngine;

// The game's share.
public class ShareManager : MonoBehaviour
{
    public static ShareManager INSTANCE;

    void Awake()
    {
        INSTANCE = this;
    }

    public void ShareSuccess()
    {
        // Tests look for this exact log text.
        Debug.Log("ShareManager: share finished");
    }
}
