using UnityEngine;
using System;
using System.Collections;

// A GET of a text: a coroutine over WWW calls back on the main loop.
public class WebTextRequest : MonoBehaviour
{
    public string text;
    public string error;

    public static void Request(string url, Action<WebTextRequest> onSuccess, Action<WebTextRequest> onFail)
    {
        WebTextRequest req = new GameObject("WebTextRequest").AddComponent<WebTextRequest>();
        // With float.MaxValue the wait never times out and ends only when the WWW is done.
        req.StartCoroutine(req.Wait(new WWW(url), float.MaxValue, () => onSuccess(req), () => onFail(req)));
    }

    protected IEnumerator Wait(WWW www, float timeout, Action onSuccess, Action onFail)
    {
        float requestTime = Time.realtimeSinceStartup;
        do
        {
            yield return null;
        }
        while (!www.isDone && Time.realtimeSinceStartup - requestTime <= timeout);
        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
        text = www.text;
        // "timeout" is only set when the request is not done.
        error = www.isDone ? www.error : "timeout";
        if (string.IsNullOrEmpty(error))
        {
            onSuccess();
        }
        else
        {
            onFail();
        }
    }
}
