using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;
using System;

public class CIOSRoot : MonoBehaviour {

    public static CIOSRoot INSTANCE;

    private static Dictionary<string, int> em;

    public static bool isInit = false;
#if UNITY_IOS && !UNITY_EDITOR
    [DllImport("__Internal")]
    public static extern string CallIOS(string type,string content);

    [DllImport("__Internal")]
    private static extern void Appsflyer_Init(string uuid);

    [DllImport("__Internal")]
    public static extern void Appsflyer_Purchase(double sum, string sku);

    /// <summary>
    /// 上传用户信息
    /// </summary>
    [DllImport("__Internal")]
    private static extern void Appsflyer_UploadUser(string eventName,string username, string email, string phoneNumber);
#else
    public static string CallIOS(string type, string content) {
        Debug.Log("EXE: type:" + type + ", content:" + content);
        return "";
    }

    private static void Appsflyer_Init(string uuid) {
        Debug.Log("EXE: Appsflyer_Init -> uuid:" + uuid);
    }

    public static void Appsflyer_Purchase(double sum, string sku) {
        Debug.Log("EXE: Appsflyer_Purchase -> sku:" + sku);
    }

    private static void Appsflyer_UploadUser(string eventName, string username, string email, string phoneNumber) {
        Debug.Log("EXE: Appsflyer_UploadUser -> ft_paid_user username:" + username);
    }
#endif

    void Awake() {
        if (INSTANCE != null) {
            Destroy(this.gameObject);
            return;
        }

        INSTANCE = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 数据传递过来
    /// </summary>
    /// <param name="msg">v2_jpush_ontouch,xx1</param>
    void Recieve(string msg) {
        Debug.Log("Recieve :" + msg);
        string[] m = msg.Split(',');
        switch (m[0]) {
            case "music_off":
                if (AudioManager.INSTANCE != null) {
                    AudioManager.INSTANCE.StopBG();
                }
                break;

            case "music_on":
                if (AudioManager.INSTANCE != null) {
                    AudioManager.INSTANCE.PlayBG("BG/menu");
                }
                break;

            case "share_finish":
                ShareManager.INSTANCE.ShareSuccess();
                break;
        }
    }

    IEnumerator Start() {
        //初始化数据采集Appsflyer
        Appsflyer_Init(Profile.userID);
        yield return new WaitForSeconds(4f);
        InitUnityAd();
        yield return null;
    }


    void InitUnityAd() {
        if (!isInit) {
            CallIOS("click", "unity_init");
            CallIOS("get", "test");
            isInit = true;
        }
    }

    /// <summary>
    /// 用户付费成功，调用的方法
    /// </summary>
    public void PaidUser(string name, string email, string phone) {
        StartPaidReward();
        try {
            Appsflyer_UploadUser("ft_paid_user", name, email, phone);
        } catch (System.Exception) {
        }
    }

    public void StartPaidReward() {
        StartCoroutine("DelayPaidReward");
    }

    IEnumerator DelayPaidReward() {
        yield return new WaitForSeconds(2f);
        MessageBox.INSTANCE.ShowWithMsg(100, 0, 0, 0, "energypackB,4;grenade,3;boxcopper,3");
    }
}
