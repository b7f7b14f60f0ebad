using UnityEngine;
using System;
using System.Text;

// A POST of a text; past its timeout (seconds) it fails.
public class WebTextRequestPost : WebTextRequest
{
    public static void Request(string url, string post, Action<WebTextRequestPost> onSuccess, Action<WebTextRequestPost> onFail, float timeout = 5)
    {
        WebTextRequestPost req = new GameObject("WebTextRequestPost").AddComponent<WebTextRequestPost>();
        req.StartCoroutine(req.Wait(new WWW(url, Encoding.UTF8.GetBytes(post)), timeout, () => onSuccess(req), () => onFail(req)));
    }
}
