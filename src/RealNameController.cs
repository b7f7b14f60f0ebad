using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
public class RealNameController : MonoBehaviour
{
    public static RealNameController INSTANCE;

    private float timer;

    public float TimeSpeed = 100;
    private int _gameTotalTime = -1; //总游戏时长

    //未实名的玩家，累计游戏总时间达到1小时必须进行实名认证。
    public static int TouristTimeLoginTime = 60;

    public DateTime lastGameDate; //玩家上次游戏的日期。

    private bool isAwakeCheckDate; //是否完成了当日上线检查
    private bool isAwakeCheckRemainTime; //是否检查了剩余可游戏时间

    private bool isFirstLessThan10Min;
    private bool isNightTimeChecked; 
    private bool isLongTimeChecked;
    private bool isTouristLoginShow;
    private bool isGreaterThan90Show; //当日游戏时间大于90分钟

    private List<PurchaseRecord> recordList = new List<PurchaseRecord>();
    
    private int _oneDayPlayTime = -1; //当天玩的总时间(分钟)

    public static DateTime pivot = new DateTime(2000, 1, 1);

    public static bool canUpdateLogic = false;
    public static bool LimitPay = true; //是否限制充值
    public static bool LimitTime = true;
    public static bool LimitPayCheck = true; //是否限制充值并检查是否实名验证
    public static bool LimitRealName = true; 

    //未成年玩家的当天限制时间
    public static int ChildPlayTime = 90;

    public const string ChildNight = "根据国家相关规定，每日22:00至次日8:00未成年人不可登录游戏。";
    public const string ChildTimeLess = "尊敬的玩家您好，根据国家相关规定，未成年玩家每日游戏时间不得超过[ffff00]1.5小时[-]。";
    public const string ChildTimeNo = "今日游戏时长已耗尽，明天将会恢复，请好好休息吧。";
    public const string ChildTimeTen = "您好，当前剩余游戏时间已不足10分钟。";

    public const string NoPayUnderEight = "根据国家相关规定，不可向8岁以下的未成年玩家提供付费服务。";
    public const string PayOnceLessThan50Under16 = "根据国家相关规定，8~16岁的未成年玩家单次付费不可大于50元。";
    public const string PayTotalLessThan200Under16 = "根据国家相关规定，8~16岁的未成年玩家月累积付费不可大于200元。";
    public const string PayOnceLessThan100Above16 = "根据国家相关规定，16岁以上的未成年玩家单次付费不可大于100元。";
    public const string PayTotalLessThan400Above16 = "根据国家相关规定，16岁以上的未成年玩家月累计付费不可大于400元。";

    public const string TouristTime = "尊敬的玩家您好，根据国家相关规定，未实名认证的玩家游戏时长不得超过1小时，请前往认证。";

    public const string ChildNoPlay = "尊敬的玩家您好，根据国家相关规定，未成年的玩家禁止登录游戏。";
    public const string UserVerifying = "尊敬的玩家您好，实名认证处理中，请稍后打开游戏重试";

    public const int STATE_SHOW_REMAIN = 1;

    private void Awake()
    {
        // Single instance: a later copy destroys its own GameObject and leaves the statics
        // untouched.
        if (INSTANCE == null)
        {
            INSTANCE = this;
            InitPayRecord();
            // Starting 58 s below zero makes the first tick fire early. With TimeSpeed 1 (60 s per
            // tick), realtimeSinceStartup + 58 > 60 after 2 s. With the default 100 (0.6 s per
            // tick) it fires on the first frame that gets past the gates.
            timer = -58;

            try
            {
                lastGameDate = DateTime.Parse(PlayerPrefs.GetString("RN_lastGameDate", string.Empty));
            }
            catch (System.Exception)
            {
                // A missing or unparseable saved date falls back to a year far in the past. The
                // first CheckNewDay with a set clock then always runs OnNewDay.
                lastGameDate = new DateTime(1990, 1, 1);
            }
            // These defaults are overwritten by the server flags if LoadConfig succeeds.
            LimitPay = Constants.hasForcedRealName;
            LimitTime = Constants.hasForcedRealName;
            LimitPayCheck = Constants.hasForcedRealName;
            LimitRealName = Constants.hasForcedRealName;
            LoadConfig();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public int gameTotalTime
    {
        // Only increases are stored, so the total never goes down and PlayerPrefs is written only
        // when the value grows.
        set
        {
            if (_gameTotalTime < value)
            {
                _gameTotalTime = value;
                PlayerPrefs.SetInt("RN_GameTotalTime", _gameTotalTime);
            }
        }
        get
        {
            // -1 and 0 both mean "not loaded", so a zero total re-reads PlayerPrefs on every
            // access.
            if (_gameTotalTime <= 0)
            {
                _gameTotalTime = PlayerPrefs.GetInt("RN_GameTotalTime", 0);
            }
            return _gameTotalTime;
        }
    }

    public int oneDayPlayTime
    {
        // Any change is stored, including the reset to 0 in OnNewDay. That keeps the getter's
        // PlayerPrefs fallback in step after a reset.
        set
        {
            if (_oneDayPlayTime != value)
            {
                _oneDayPlayTime = value;
                PlayerPrefs.SetInt("RN_oneDayPlayTime", _oneDayPlayTime);
            }
        }
        get
        {
            if (_oneDayPlayTime <= 0)
            {
                _oneDayPlayTime = PlayerPrefs.GetInt("RN_oneDayPlayTime", 0);
            }
            return _oneDayPlayTime;
        }
    }

	void Start ()
	{
	    DealVerifying();
        PostUserData(true,null);
	}

    public int state = 0;
    void ChangeState(int fstate)
    {
        state = fstate;
    }

    System.Action<string> text2Handler;

    // Update is called once per frame
    private void Update()
    {
        if(!canUpdateLogic)
        {
            return;
        }
        // hasLoadConfig becomes true after the first config attempt succeeds, fails or is skipped
        // offline. Until then, no minutes are counted.
        if (!hasLoadConfig)
        {
            return;
        }
        // One counted minute every 60 / TimeSpeed real seconds, so TimeSpeed 100 counts a minute
        // every 0.6 s. All time limits below are in these counted minutes.
        if (Mathf.Abs(Time.realtimeSinceStartup - timer) > 60 / TimeSpeed)
        {
            timer = Time.realtimeSinceStartup;
            OnOneMinute();
        }

        if (!isAwakeCheckDate && TimeData.isTimeSet)
        {
            isAwakeCheckDate = true;
            CheckNewDay();
        }


        switch (state)
        {
            case STATE_SHOW_REMAIN:
                if (text2Handler != null)
                {
                    // Recomputed every frame while in STATE_SHOW_REMAIN. With 35 minutes played,
                    // remain 55 gives "0小时55分钟"; the hour part is shown even when it is 0, and is
                    // dropped only when remain is 0.
                    int remain = Mathf.Max(ChildPlayTime - oneDayPlayTime, 0);
                    int hour = remain/60;
                    int minute = remain%60;

                    string text = "剩余游戏时间:[ffff00]" + (remain >0? ( hour +"小时" ): string.Empty) + minute + "分钟[-]";
                    text2Handler(text);
                }

                break;
        }
    }

    int checkCounter = 0;
    /// <summary>
    /// While the config is not loaded, LoadConfig is retried on ticks 0, 5, 10… of this counter,
    /// i.e. every fifth counted minute.
    /// </summary>
    void CheckConfig()
    {
        if (!isConfigLoaded)
        {
            if (checkCounter % 5 == 0)
            {
                LoadConfig();
            }
            checkCounter++;
        }
    }

    private void OnOneMinute()
    {
        // The day check runs before the counters are incremented, so this minute is counted toward
        // the new day after oneDayPlayTime is reset.
        CheckNewDay();

        CheckConfig();

        gameTotalTime += 1;
        oneDayPlayTime += 1;

        if (MessageBox.INSTANCE == null)
        {
            return;
        }

        // Players who are neither logged in nor verifying only get the one-hour prompt.
        // isTouristLoginShow is never reset, so it shows once per session. The minor checks below
        // are skipped for them.
        if (!Profile.isLoginOrVerifying)
        {
            if (LimitRealName &&!isTouristLoginShow && gameTotalTime >= TouristTimeLoginTime)
            {
                isTouristLoginShow = true;
                Debug.Log("Show Menu ");
                Action<string> setConfirmAdv, setCancelAdv;
                MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, () =>
                {
                    OpenSigninDialog();
                }, out setConfirmAdv, out setCancelAdv, 1);
                setConfirmAdv(TouristTime);
                MessageBox.INSTANCE.Show(179);
            }
            return;
        }

        if (!LimitTime)
        {
            return;
        }

        DateTime now = TimeData.ApplicationNowTime;
        // Age is the difference of calendar years with no birthday check. A player born in year Y
        // counts as 18 for all of year Y+18.
        int age = now.Year - Profile.bornYear;
        if (age < 18)
        {
            // Covers hours 22–23 and 0–7. The flag is cleared by OnNewDay, so a prompt seen before
            // midnight can appear again after it.
            if (!isNightTimeChecked && (now.Hour < 8 || now.Hour >= 22))
            {
                isNightTimeChecked = true;
                Action<string> setConfirmAdv, setCancelAdv;

                MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, ExitGame, out setConfirmAdv, out setCancelAdv, 1);
                setConfirmAdv(ChildNight);
                ChangeState(0);
                MessageBox.INSTANCE.Show(179);
                // Each tick shows at most one prompt; the night prompt takes precedence over the
                // daily-limit prompt.
                return;
            }

            if (!isGreaterThan90Show && oneDayPlayTime >= ChildPlayTime)
            {
                isGreaterThan90Show = true;
                Action<string> setConfirmAdv, setCancelAdv;
                MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, ExitGame, out setConfirmAdv, out setCancelAdv, 1);
                setConfirmAdv(ChildTimeLess);
                setCancelAdv("当日剩余时间:[ff0000]0分钟[-]");
                ChangeState(0);
                MessageBox.INSTANCE.Show(179);
                return;
            }


            // The first minor notice of each day shows the live remaining-time counter. If
            // CanShowAdv is false, it is retried on the next tick.
            if (!isAwakeCheckRemainTime)
            {
                if (MessageBox.INSTANCE.CanShowAdv())
                {
                    isAwakeCheckRemainTime = true;
                    // At 80 minutes or more, the remaining time is already within the 10-minute
                    // warning (with ChildPlayTime 90), so that warning is marked as shown.
                    if (oneDayPlayTime >= 80 && !isFirstLessThan10Min)
                    {
                        isFirstLessThan10Min = true;
                    }
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(ChildTimeLess);
                    text2Handler = setCancelAdv;
                    ChangeState(STATE_SHOW_REMAIN);
                    MessageBox.INSTANCE.Show(179);
                }
            }
            else
            {
                if (ChildPlayTime - oneDayPlayTime <= 10 && !isFirstLessThan10Min && MessageBox.INSTANCE.CanShowAdv())
                {
                    isFirstLessThan10Min = true;
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(ChildTimeTen);
                    text2Handler = setCancelAdv;
                    ChangeState(STATE_SHOW_REMAIN);
                    MessageBox.INSTANCE.Show(179);
                }
            }
        }

    }

    public Action splashSuccessAct;
    public Action splashFailedAct;
    public void OnSplashLogin()
    {
        if (Profile.isUserLogin)
        {
            DateTime now = TimeData.ApplicationNowTime;
            // A clock year below the floor is raised to it, so age is never computed from an
            // earlier year.
            int year = Mathf.Max(now.Year, 2021);
            int age = year - Profile.bornYear;
            if (age < 18)
            {
                // splashFailedAct runs before the exit dialog is shown.
                if(splashFailedAct!=null)
                {
                    splashFailedAct();
                }
                Action<string> setConfirmAdv, setCancelAdv;
                MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, ExitGame, out setConfirmAdv, out setCancelAdv, 1);
                setConfirmAdv(ChildNoPlay);
                ChangeState(0);
                MessageBox.INSTANCE.Show(179);
            }
            else
            {
                if(splashSuccessAct!=null)
                {
                    splashSuccessAct();
                }
            }
        }
        else if(Profile.isUserVerifying)
        {
            Action<string> setConfirmAdv, setCancelAdv;
            MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, ExitGame, out setConfirmAdv, out setCancelAdv, 1);
            setConfirmAdv(UserVerifying);
            ChangeState(0);
            MessageBox.INSTANCE.Show(179);
        }
        else
        {
            // After verification succeeds or is left pending, the splash check runs again with the
            // new profile state.
            MenuRealNameForSplash.onVerifySuccess = OnSplashLogin;
            MenuRealNameForSplash.onVerifyPending = OnSplashLogin;
            GameSplash.INSTANCE.mRealName.Show();
        }
    }

    void OpenSigninDialog()
    {
        if (Constants.hasCustomRealName)
        {
            Debug.Log("Show Sign");
            ActivityMessage.INSTANCE.SendClickRequest("RealName", AndroidUtil.activity, (string str) => 
            {
                Debug.Log(str);
            }, (string str) =>
            {
                Debug.Log(str);
            }, (string str) => 
            {
                Debug.Log(str);
            });
            return;
        }
        Debug.Log("Show Sign1");
        // From the play-time prompt, the real-name menu cannot be closed; Buy opens it as
        // closable.
        MenuRealName.isCloseEnable = false;
        Menu.INSTANCE.mRealName.Show();

    }

    public void ExitGame()
    {
        Debug.Log("ExitGame");
        Constants.ExitGame();
    }

    public void OnLoginGame()
    {
    }

    private void CheckNewDay()
    {
        if (TimeData.isTimeSet)
        {
            if (TimeData.ApplicationNowTime.Date != lastGameDate.Date)
            {
                OnNewDay();
            }
        }
    }

    void OnNewDay()
    {

        lastGameDate = TimeData.ApplicationNowTime;
        // Saved with ToString and read back with DateTime.Parse, so the round trip depends on both
        // using the same culture. A parse failure falls back to the old date in Awake and resets
        // the day.
        PlayerPrefs.SetString("RN_lastGameDate", lastGameDate.ToString());
        isAwakeCheckRemainTime = false;
        isFirstLessThan10Min = false;
        isGreaterThan90Show = false;
        isNightTimeChecked = false;
        oneDayPlayTime = 0;
    }

    /// <summary>
    /// price is in yuan. Limits apply by age: under 8 no purchase; 8–15 at most 50 per purchase and
    /// 200 over the rolling 30 days; 16–17 at most 100 and 400. The single-purchase limit is
    /// checked first.
    /// </summary>
    public void Buy(string payName, float price, Action<string> realAct)
    {
        if(Profile.isLoginOrVerifying)
        {
            if (!LimitPay)
            {
                realAct(payName); 
                return;
            }
            // Buy never records a purchase; only what AddPay stored is counted here.
            float totalPay = GetMonthTotalPay();
            DateTime now = TimeData.ApplicationNowTime;
            int age = now.Year - Profile.bornYear;
            if (age < 8)
            {
                Action<string> setConfirmAdv, setCancelAdv;
                MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                setConfirmAdv(NoPayUnderEight);
                ChangeState(0);
                MessageBox.INSTANCE.Show(179);
            }
            else if (age < 16)
            {
                if (price > 50)
                {
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(PayOnceLessThan50Under16);
                    setCancelAdv("当月剩余可付费金额:" + Mathf.Max(200 - totalPay, 0).ToString("F1") + "元");
                    ChangeState(0);
                    MessageBox.INSTANCE.Show(179);
                }
                else if (Mathf.Max(200 - totalPay, 0) < price)
                {
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(PayTotalLessThan200Under16);
                    setCancelAdv("当月剩余可付费金额:" + Mathf.Max(200 - totalPay, 0).ToString("F1") + "元");
                    ChangeState(0);
                    MessageBox.INSTANCE.Show(179);
                }
                else
                {
                    realAct(payName);
                }
            }
            else if (age < 18)
            {
                if (price > 100)
                {
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(PayOnceLessThan100Above16);
                    setCancelAdv("当月剩余可付费金额:" + Mathf.Max(400 - totalPay, 0).ToString("F1") + "元");
                    ChangeState(0);
                    MessageBox.INSTANCE.Show(179);
                }
                else if (Mathf.Max(400 - totalPay, 0) < price)
                {
                    Action<string> setConfirmAdv, setCancelAdv;
                    MessageBox.INSTANCE.SetConfirmAdv(string.Empty, string.Empty, null, out setConfirmAdv, out setCancelAdv);
                    setConfirmAdv(PayTotalLessThan400Above16);
                    setCancelAdv("当月剩余可付费金额:" + Mathf.Max(400 - totalPay, 0).ToString("F1") + "元");
                    MessageBox.INSTANCE.Show(179);
                    ChangeState(0);
                }
                else
                {
                    realAct(payName);
                }
            }
            else
            {
                realAct(payName);
            }
        }
        else if(LimitRealName)
        {
            MenuRealName.isCloseEnable = true;
            // With LimitPayCheck off, closing the real-name menu goes on with the purchase; with
            // it on, closing cancels it.
            if (!LimitPayCheck)
            {
                MenuRealName.onClickClose = () =>
                    {
                        realAct(payName);
                    };
            }
            else
            {
                MenuRealName.onClickClose = null;
            }
            Menu.INSTANCE.mRealName.Show();
        }
        else
        {
            realAct(payName);
        }

    }

    void InitPayRecord()
    {
        try
        {
            recordList = JsonMapper.ToObject<List<PurchaseRecord>>(PlayerPrefs.GetString("RN_PurchaseRecord", string.Empty));
        }
        catch (System.Exception)
        {
            recordList = new List<PurchaseRecord>();
        }
        // A failed parse or a null result both leave an empty list, so later Count and Add calls
        // always have a list.
        if (recordList == null)
        {
            recordList = new List<PurchaseRecord>();
        }
        Debug.Log("InitPayRecord "+(recordList!=null));
    }

    public float GetMonthTotalPay()
    {
        int total = 0;
        int today = (TimeData.ApplicationNowTime - pivot).Days;
        int last30 = today - 30;
        for (int i = 0; i < recordList.Count; i++)
        {
            if (recordList[i].payDay > last30)
            {
                total += recordList[i].price;
            }
        }
        // Prices are stored in tenths of a yuan, so the sum is divided by 10. The window is
        // rolling, not a calendar month: payDay > today - 30 keeps the 30 days from today-29 to
        // today.
        return total / 10f;
    }

    public void AddPay(string sku, float price)
    {
        recordList.Add(new PurchaseRecord(sku, price));
        // The whole list is re-serialized on every purchase and entries are never removed.
        PlayerPrefs.SetString("RN_PurchaseRecord", JsonMapper.ToJson(recordList));
    }

    bool isConfigLoaded = false;
    bool hasLoadConfig = false;
    void LoadConfig()
    {
        // Offline sets hasLoadConfig so Update can start, but leaves isConfigLoaded false so
        // CheckConfig keeps retrying.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            hasLoadConfig = true;
            return;
        }
        WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=_RealName_" + IabController.URLAddString(), LoadConfigSuccess, LoadConfigFailed);
    }

    void LoadConfigSuccess(WebTextRequest req)
    {
        hasLoadConfig = true;
        isConfigLoaded = true;
        string text = req.text.Trim();
        Debug.Log("LodConfigSuccess " + text);
        // Each of the first four characters enables its flag only if it is '1'. A shorter reply
        // keeps the values taken from Constants.hasForcedRealName in Awake.
        if (text.Length >= 4)
        {
            LimitPay = text[0] == '1';

            LimitTime = text[1] == '1';

            LimitPayCheck = text[2] == '1';

            LimitRealName = text[3] == '1';

        }
    }

    /// <summary>
    /// A failed request keeps the defaults and leaves isConfigLoaded false, so retries continue.
    /// </summary>
    void LoadConfigFailed(WebTextRequest req)
    {
        hasLoadConfig = true;
    }

    void DealVerifying()
    {
        // Only runs for a user still waiting on verification.
        if (!Profile.isUserLogin && Profile.isUserVerifying)
        {
            WebTextRequestPost.Request("http://zf3.antiaddiction.example:9185/check/zf?ai="+Profile.verifyAI,
               "111",
               (WebTextRequestPost p) =>
               {
                   Debug.LogError(p.text);
                   JsonData json = JsonMapper.ToObject(p.text);
                   int errCode = (int)json["errcode"];
                   string errorMsg = (string)json["errmsg"];
                   string ai = (string)json["ai"];
                   string pi = (string)json["pi"];
                   // A non-empty pi means verification finished: the user becomes logged in with
                   // the cached born year. A non-empty ai means still pending. Neither means the
                   // player must verify again.
                   if (!string.IsNullOrEmpty(pi))
                   {
                       Profile.verifyPI = pi;
                       Profile.isUserLogin = true;
                       Profile.isUserVerifying = false;
                       Profile.bornYear = Profile.cachedPersonBornYear;
                       Profile.UpdateRealName();
                   }
                   else if (!string.IsNullOrEmpty(ai))
                   {
                       //验证中
                       Profile.verifyAI = ai;
                       Profile.isUserVerifying = true;
                       Profile.UpdateRealName();
                   }
                   else
                   {
                       //重新实名
                       Profile.isUserVerifying = false;
                       Profile.UpdateRealName();
                   }
               },
               (WebTextRequestPost p) =>
               {
                   Debug.LogError(p.error);
               });
        }
    }
    string GetUserData(bool enterGame)
    {
        JsonData json = new JsonData();
        // Dashes are removed from userID; the same value is sent as both si and di.
        string sid = Profile.userID.Replace("-", string.Empty);
        json["si"] = sid;
        json["bt"] = enterGame ? 1 : 0;
        DateTime st = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Whole seconds since the Unix epoch, truncated.
        json["ot"] = (long)((DateTime.UtcNow - st).TotalMilliseconds / 1000d);
        // 0 when logged in, otherwise 2.
        json["ct"] = Profile.isUserLogin ? 0 : 2;
        json["di"] = sid;
        json["pi"] = Profile.verifyPI;
        return json.ToJson();
    }
    public void PostUserData(bool enterGame, Action endAct)
    {
 
        string postStr = GetUserData(enterGame);
        Debug.LogError(postStr);
        WebTextRequestPost.Request("http://zf3.antiaddiction.example:9185/uploaddata/zf",
            postStr,
            (WebTextRequestPost p) =>
            {
                Debug.LogError("Upload " + p.text);
                if (endAct != null)
                {
                    endAct();
                }
            },
            (WebTextRequestPost p) =>
            {
                Debug.LogError("error " + p.error);
                if (endAct != null)
                {
                    endAct();
                }
            }, enterGame?5:1.5f);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.LogError("Game Pause " + pauseStatus);

        if (pauseStatus)
        {
            // Pausing uses the blocking send, which finishes or times out (2000 ms) before this
            // handler returns. Resuming uses the asynchronous enter report.
            PostUserDataDirect(false);
        }
        else
        {
            PostUserData(true, null);
        }
    }

    IEnumerator PostUserDataNew(bool enterGame)
    {
        string postStr = GetUserData(enterGame);

        WWW www = new WWW("http://zf3.antiaddiction.example:9185/uploaddata/zf", System.Text.Encoding.Default.GetBytes(postStr));
        Debug.Log(postStr);
        bool isForceStop = false;
        float requestTime = Time.realtimeSinceStartup;
        int timeout = 2;
        while (!isForceStop && !www.isDone)
        {
            if (Time.realtimeSinceStartup - requestTime > timeout)
            {
                isForceStop = true;
            }

            yield return null;
        }
        Debug.LogError("result :" + www.error + " " + www.text);
    }

    public void PostUserDataDirect(bool enterGame)
    {
        try
        {
            Debug.LogError("NewPost1");
            System.Net.WebRequest webRequest = System.Net.WebRequest.Create("http://zf3.antiaddiction.example:9185/uploaddata/zf");
            webRequest.ContentType = "text/plain;charset=utf-8";
            webRequest.Method = "POST";
            webRequest.Timeout = 2000;

            byte[] postData = System.Text.Encoding.Default.GetBytes(GetUserData(enterGame));
            webRequest.ContentLength = postData.Length;

            Debug.LogError("NewPost2");
            using (var stream = webRequest.GetRequestStream())
            {
                stream.Write(postData, 0, postData.Length);
            }
            Debug.LogError("NewPost3");
            using (var webResponse = webRequest.GetResponse())
            {
                using (var tReader = new System.IO.StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.Default))
                {
                    string result = tReader.ReadToEnd();
                    Debug.LogError("result "+ result);
                }
            }
        }
        catch(System.Exception e)
        {
        Debug.LogError(e.StackTrace + " " + e.Message + "\n "+e);    
        }
    }
}

public class PurchaseRecord
{
    public int payDay;
    public string sku = string.Empty;
    public int price = 1;

    /// <summary>
    /// Parameterless constructor used when JsonMapper rebuilds records from PlayerPrefs.
    /// </summary>
    public PurchaseRecord()
    {
    }

    public PurchaseRecord(string sku,float price)
    {
        this.sku = sku;
        // Whole days since pivot; it must match the day count used in GetMonthTotalPay.
        this.payDay = (TimeData.ApplicationNowTime - RealNameController.pivot).Days;
        // Stored as whole tenths, truncated: 6.0 becomes 60 and 6.99 becomes 69, which reads back
        // as 6.9.
        this.price = (int)(price*10);
    }

}

public class NewPromotion
{
    const float mainMenu_AdInterval = 300;
    const float weaponMenu_AdInterval = 1;
    const float missionMenu_AdInterval = 180;

    /// <summary>
    /// Starting far below zero makes the first check pass at once: realtimeSinceStartup + 1000 &gt;
    /// 300.
    /// </summary>
    private static float mainMenu_lastCheckTime = -1000;

 
	public static bool firstLauch = true;

    public static void LauchMainMenuSales()
    {
       int age = TimeData.ApplicationNowTime.Year - Profile.bornYear;
       // Only logged-in adults outside the tutorial get sales, at most once per 300 s. The first
       // launch can show the month card or package 14; later launches only show a top package.
       if (Profile.isUserLogin && age >= 18 && !Constants.isTutorial && ( Time.realtimeSinceStartup - mainMenu_lastCheckTime > mainMenu_AdInterval ))
       {
           mainMenu_lastCheckTime = Time.realtimeSinceStartup;

	        if (firstLauch)
	        {
		        firstLauch = false;
                 ShowLauchMainMenuSales();
	        }
	        else
	        {
		        ShowTopPackageSales();
	        }
       }
    }

    public static bool CanLauchMainMenuSales()
    {
        // Unlike LauchMainMenuSales, this checks neither login nor age and does not update the
        // timestamp.
        if (!Constants.isTutorial && (Time.realtimeSinceStartup - mainMenu_lastCheckTime > mainMenu_AdInterval))
        {
	        bool canBuyMonthCard = MonthCardController.INSTANCE.CanBuyMonthCard();
            bool hasPackage14 = false;
            List<PackageData> availablePackages = PackageDatas.GetAvailablePackages();
            foreach (PackageData packageData in availablePackages)
            {
                if (packageData.packageIndex == 14)
                {
                    hasPackage14 = true;
                }
            }
            bool hasTopPackage = PackageDatas.RandomTopPackage() > 0;
            return canBuyMonthCard || hasPackage14 || hasTopPackage;
        }
        return false;
    }

    private static void ShowLauchMainMenuSales()
    {
        bool canBuyMonthCard = MonthCardController.INSTANCE.CanBuyMonthCard();
        bool hasPackage14 = false;
        int topPackage = PackageDatas.RandomTopPackage();
        List<PackageData> availablePackages = PackageDatas.GetAvailablePackages();
        foreach (PackageData packageData in availablePackages)
        {
            if (packageData.packageIndex == 14)
            {
                hasPackage14 = true;
            }
        }
        if (canBuyMonthCard)
        {
            Menu.INSTANCE.mMenuMonthCard.Show();
        }
        else if (hasPackage14)
        {
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = 14;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        } 
        else if (topPackage > 0)
        {
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = topPackage;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        }
    }

    public static void ShowTopPackageSales()
    {
        int topPackage = PackageDatas.RandomTopPackage();
        if (topPackage > 0)
        {
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = topPackage;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        }
	}

    private static float weaponMenu_lastCheckTime = -300;
    public static void LaunchWeaponMenuSales()
    {
        if (!Constants.isTutorial && (Time.realtimeSinceStartup - weaponMenu_lastCheckTime > weaponMenu_AdInterval))
        {
            weaponMenu_lastCheckTime = Time.realtimeSinceStartup;
            ShowWeaponPromotion();        
        }
    }

     private static void ShowWeaponPromotion()
    {
        bool hasPackage15 = false;
        int topPackage = PackageDatas.RandomTopPackage();
        List<PackageData> availablePackages = PackageDatas.GetAvailablePackages();
        foreach (PackageData packageData in availablePackages)
        {
            if (packageData.packageIndex == 15)
            {
                hasPackage15 = true;
            }
        }
        // Here a top package takes precedence over package 15; a result of 0 or less means none.
        if (topPackage > 0)
        {
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = topPackage;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        }
        else if (hasPackage15)
        {
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = 15;
            Menu.INSTANCE.mWeaponMasterSales.Show();
	    }
    }

    public static void OnWeaponRiffleClick()
    {
        if (ProfileStgData.currentBlock <= 1)
        {
        }
    }

    public static void ShowWeaponMasterSales(Action endAct)
    {
        bool hasPackage15 = false;
        List<PackageData> availablePackages = PackageDatas.GetAvailablePackages();
        foreach (PackageData packageData in availablePackages)
        {
            if (packageData.packageIndex == 15)
            {
                hasPackage15 = true;
            }
        }
        if (hasPackage15)
        {
            // If the package is shown, endAct is handed to the sales menu's hide action; otherwise
            // it runs at once. Either way it runs after the sales step.
            WeaponMasterSales.hideEndAction = endAct;
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = 15;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        }
        else
        {
            if (endAct != null)
            {
                endAct();
            }
        }
    }

    public static void ShowM60PackageSales(Action endAct)
    {
        bool hasPackage18 = false;
        List<PackageData> availablePackages = PackageDatas.GetAvailablePackages();
        foreach (PackageData packageData in availablePackages)
        {
            if (packageData.packageIndex == 18)
            {
                hasPackage18 = true;
            }
        }
        if (hasPackage18)
        {
            WeaponMasterSales.hideEndAction = endAct;
            Menu.INSTANCE.mWeaponMasterSales.packageIndex = 18;
            Menu.INSTANCE.mWeaponMasterSales.Show();
        }
        else
        {
            if (endAct != null)
            {
                endAct();
            }
        }
    }

    private static float missionMenu_lastCheckTime = -300;

    public static bool CanLaunchMissionMenuSales()
    {
        if (!Constants.isTutorial && (Time.realtimeSinceStartup - missionMenu_lastCheckTime > missionMenu_AdInterval))
        {
	        return PackageDatas.RandomTopPackage() > 0;
        }
	    return false;
    }

}
