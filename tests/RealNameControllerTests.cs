using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using Xunit;

public class RealNameControllerTests
{
    static RealNameController Controller
    {
        get { return RealNameController.INSTANCE; }
    }

    static bool[] Limits()
    {
        // The order here is the order of the digits in the switches text.
        return new bool[] { RealNameController.LimitPay, RealNameController.LimitTime, RealNameController.LimitPayCheck, RealNameController.LimitRealName };
    }

    [Fact]
    public void StartReadsTheLastGameDateAndTheBuildSwitchOnce()
    {
        Game.Reset();
        // With forced real name off, all four limits stay false even with switches "1111".
        Constants.hasForcedRealName = false;
        PlayerPrefs.SetString("RN_lastGameDate", new DateTime(2026, 3, 1).ToString());
        Game.Start();
        RealNameController first = Controller;
        // A second controller must not replace the instance.
        new GameObject("RealNameController").AddComponent<RealNameController>();
        Assert.Same(first, Controller);
        Assert.Equal(new DateTime(2026, 3, 1), Controller.lastGameDate);
        Assert.Equal(new bool[] { false, false, false, false }, Limits());
    }

    [Fact]
    public void SwitchesStayAfterAFailedQueryAndComeFromTheServerLater()
    {
        Game.Reset();
        // With no switches file the query fails, and the limits keep their all-true values.
        Game.Switches(null);
        Game.Start();
        // Speeds game time so that two minutes pass within the default five seconds.
        Controller.TimeSpeed = 6000;
        Assert.True(Game.RunUntil(() => Controller.gameTotalTime >= 2));
        Assert.Equal(new bool[] { true, true, true, true }, Limits());
        // "0101" maps in order to LimitPay, LimitTime, LimitPayCheck and LimitRealName.
        Game.Switches("0101");
        Assert.True(Game.RunUntil(() => !RealNameController.LimitPay));
        Assert.Equal(new bool[] { false, true, false, true }, Limits());
    }

    [Theory]
    [InlineData("ai-done", true, false)]
    [InlineData("ai-pending", false, true)]
    [InlineData("ai-unknown", false, false)]
    public void PendingVerificationIsAskedAtStart(string ai, bool verified, bool verifying)
    {
        Game.Reset();
        Profile.isUserVerifying = true;
        Profile.verifyAI = ai;
        Profile.cachedPersonBornYear = 2001;
        Game.Start();
        // Waits until the answer to the verification query has been written to PlayerPrefs.
        Assert.True(Game.RunUntil(() => PlayerPrefs.GetString("isUserLogin") != string.Empty));
        Assert.Equal(verified, Profile.isUserLogin);
        Assert.Equal(verifying, Profile.isUserVerifying);
        // bornYear takes the cached 2001 only when verified. Otherwise the reset value 2000 is
        // written.
        Assert.Equal(verified ? 2001 : 2000, PlayerPrefs.GetInt("bornYear"));
    }

    [Fact]
    public void BehaviourIsUploadedAtStartOnPauseAndOnResumeUnderOneId()
    {
        Game.Reset();
        Game.Start();
        Assert.True(Game.RunUntil(() => Game.Uploads().Length == 1));
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.True(Game.RunUntil(() => Game.Uploads().Length == 3));
        JsonData[] records = Game.Uploads().Select(JsonMapper.ToObject).ToArray();
        // bt is 1 at start and on resume, and 0 on pause.
        Assert.Equal(new int[] { 1, 0, 1 }, records.Select(r => (int)r["bt"]));
        // si is the userID without its hyphens.
        Assert.All(records, r => Assert.Equal(Profile.userID.Replace("-", string.Empty), (string)r["si"]));
    }

    [Theory]
    [InlineData(false, "MenuRealName shows, close disabled")]
    [InlineData(true, "EXE: SendClickRequest -> type:RealName")]
    public void UnverifiedPlayerIsSentToTheRealNameFormAtSixtyMinutes(bool customRealName, string form)
    {
        Game.Reset();
        Constants.hasCustomRealName = customRealName;
        // With 58 minutes already played, the notice comes at 60.
        PlayerPrefs.SetInt("RN_GameTotalTime", 58);
        Game.Start();
        Assert.True(Game.RunUntil(() => MessageBox.INSTANCE.showingId == 179));
        Assert.Equal(60, Controller.gameTotalTime);
        Assert.Contains(RealNameController.TouristTime, Game.Log);
        Game.Click("MessageBox", "OnClickConfirm");
        // With custom real name on, confirm sends a click request to the native side instead of
        // opening the form.
        Assert.Contains(form, Game.Log);
    }

    /// <summary>
    /// Night is before 8 and from 22 on: 7 and 22 are night, 8 and 21 are not.
    /// </summary>
    [Theory]
    [InlineData(7, true)]
    [InlineData(8, false)]
    [InlineData(21, false)]
    [InlineData(22, true)]
    public void MinorsAreStoppedAtNight(int hour, bool night)
    {
        Game.Reset();
        Game.Hour(hour);
        Game.Player(17);
        Game.Start();
        Assert.True(Game.RunUntil(() => MessageBox.INSTANCE.showingId == 179));
        Assert.Equal(night, Game.Log.Contains(RealNameController.ChildNight));
        Game.Click("MessageBox", "OnClickConfirm");
        // At night, confirming the notice quits the game.
        Assert.Equal(night, !Application.isPlaying);
    }

    [Fact]
    public void MinorsAreStoppedAfterNinetyMinutesADay()
    {
        Game.Reset();
        Game.Hour(12);
        Game.Player(12);
        // 88 minutes plus 2 reaches the 90-minute daily cap, shown as 0 minutes left.
        Game.PlayedToday(88);
        Game.Start();
        Assert.True(Game.RunUntil(() => Game.Log.Contains("当日剩余时间:[ff0000]0分钟[-]")));
        Assert.Equal(90, Controller.oneDayPlayTime);
        Game.Click("MessageBox", "OnClickConfirm");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void MinorsSeeTheRemainingTimeOnceADayAndAWarningUnderTenMinutes()
    {
        Game.Reset();
        Game.Hour(12);
        Game.Player(12);
        Game.PlayedToday(75);
        Game.Start();
        Controller.TimeSpeed = 600;
        // The remaining time is shown at start, while the player is still well over ten minutes
        // from the cap.
        Assert.True(Game.RunUntil(() => Game.Log.Contains("剩余游戏时间:[ffff00]0小时14分钟[-]")));
        Game.Click("MessageBox", "OnClickConfirm");
        Assert.True(Game.RunUntil(() => Game.Log.Contains(RealNameController.ChildTimeTen)));
        // The ten-minute warning comes at 80 of 90 minutes.
        Assert.Equal(80, Controller.oneDayPlayTime);
        // The remaining-time note shows only once a day.
        Assert.Single(Regex.Matches(Game.Log, Regex.Escape(RealNameController.ChildTimeLess)));
    }

    [Fact]
    public void ANewDayStartsTheDayPlayTimeAgain()
    {
        Game.Reset();
        // The last game was yesterday, so the day count restarts while the total keeps adding.
        PlayerPrefs.SetString("RN_lastGameDate", DateTime.Now.AddDays(-1).ToString());
        PlayerPrefs.SetInt("RN_oneDayPlayTime", 50);
        PlayerPrefs.SetInt("RN_GameTotalTime", 10);
        Game.Start();
        Assert.True(Game.RunUntil(() => Controller.gameTotalTime == 11));
        Assert.Equal(1, Controller.oneDayPlayTime);
        Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("RN_lastGameDate")).Date);
    }

    [Fact]
    public void SplashLetsVerifiedAdultsInAndStopsTheOthers()
    {
        Game.Reset();
        Game.Start();
        string result = null;
        Controller.splashSuccessAct = () => result = "success";
        Controller.splashFailedAct = () => result = "failed";

        // An unverified player gets the splash form.
        Controller.OnSplashLogin();
        Assert.Contains("MenuRealNameForSplash shows", Game.Log);
        Profile.isUserVerifying = true;
        MenuRealNameForSplash.onVerifyPending();
        Assert.Contains(RealNameController.UserVerifying, Game.Log);
        Game.Player(17);
        // A verified 17-year-old fails the splash, and confirm then quits.
        MenuRealNameForSplash.onVerifySuccess();
        Assert.Equal("failed", result);
        Assert.Contains(RealNameController.ChildNoPlay, Game.Log);
        Game.Click("MessageBox", "OnClickConfirm");
        Assert.False(Application.isPlaying);
        Game.Player(18);
        // An 18-year-old passes the splash.
        Controller.OnSplashLogin();
        Assert.Equal("success", result);
    }

    [Theory]
    [InlineData(7, 0, 1, RealNameController.NoPayUnderEight)]
    [InlineData(8, 0, 51, RealNameController.PayOnceLessThan50Under16)]
    [InlineData(15, 0, 50, null)]
    [InlineData(15, 160, 41, RealNameController.PayTotalLessThan200Under16)]
    [InlineData(16, 0, 101, RealNameController.PayOnceLessThan100Above16)]
    [InlineData(17, 300, 100, null)]
    [InlineData(17, 350, 51, RealNameController.PayTotalLessThan400Above16)]
    [InlineData(18, 1000, 1000, null)]
    public void MinorsPurchasesAreLimitedByAge(int age, float paid, float price, string refusal)
    {
        Game.Reset();
        Game.Player(age);
        Game.Start();
        Controller.AddPay("before", paid);
        string bought = null;
        Controller.Buy("gem", price, s => bought = s);
        Assert.Equal(refusal == null ? "gem" : null, bought);
        if (refusal != null)
        {
            Assert.Contains(refusal, Game.Log);
        }
        if (age >= 8 && refusal != null)
        {
            // Shows the amount left this month. For example, age 15 with 160 paid shows "40.0元".
            Assert.Contains("当月剩余可付费金额:" + (age < 16 ? 200 - paid : 400 - paid).ToString("F1") + "元", Game.Log);
        }
    }

    [Fact]
    public void UnverifiedBuyersGetTheRealNameFormWhoseCloseBuysWhenPayCheckIsOff()
    {
        Game.Reset();
        Game.Start();
        string bought = null;
        // With pay check off, closing the form completes the purchase.
        RealNameController.LimitPayCheck = false;
        Controller.Buy("gem", 6, s => bought = s);
        Assert.Contains("MenuRealName shows, close enabled", Game.Log);
        Assert.Null(bought);
        Game.Click("MenuRealName", "OnClickClose");
        Assert.Equal("gem", bought);

        bought = null;
        // With pay check on, closing the form buys nothing.
        RealNameController.LimitPayCheck = true;
        Controller.Buy("gem", 6, s => bought = s);
        Game.Click("MenuRealName", "OnClickClose");
        Assert.Null(bought);

        Game.Player(7);
        // With LimitPay off, even a 7-year-old can buy.
        RealNameController.LimitPay = false;
        Controller.Buy("gem", 6, s => bought = s);
        Assert.Equal("gem", bought);
    }

    [Fact]
    public void PurchasesOfTheLastThirtyDaysAreKeptAcrossRestarts()
    {
        Game.Reset();
        // payDay counts whole days since RealNameController.pivot.
        int today = (DateTime.Now - RealNameController.pivot).Days;
        PlayerPrefs.SetString("RN_PurchaseRecord", "[{\"payDay\":" + (today - 30) + ",\"sku\":\"old\",\"price\":1000},{\"payDay\":" + (today - 29) + ",\"sku\":\"a\",\"price\":10}]");
        Game.Start();
        Controller.AddPay("b", 6);
        Controller.AddPay("c", 12.5f);
        // Restarts so the total must come from the record kept in PlayerPrefs.
        Game.Start();
        Assert.Equal(19.5f, Controller.GetMonthTotalPay());
    }

    [Fact]
    public void ExitGameQuits()
    {
        Game.Reset();
        Game.Start();
        Controller.ExitGame();
        Assert.False(Application.isPlaying);
    }
}
