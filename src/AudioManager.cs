using UnityEngine;

// Background music. There is no audio device here: it keeps and logs which clip plays.
public class AudioManager : MonoBehaviour
{
    public static AudioManager INSTANCE;

    public string bgPath; //null: 没有播放

    void Awake()
    {
        INSTANCE = this;
    }

    public void PlayBG(string path)
    {
        bgPath = path;
        Debug.Log("AudioManager plays " + path);
    }

    public void StopBG()
    {
        bgPath = null;
        Debug.Log("AudioManager stops the music");
    }
}
