using UnityEngine;
using System.Text.RegularExpressions;
using Xunit;

public class CIOSRootTests
{
    [Fact]
    public void StartInitsAppsflyerThenTheAdsOnceFourSecondsLater()
    {
        Game.Reset();
        Game.Start();
        CIOSRoot first = CIOSRoot.INSTANCE;
        new GameObject("CIOSRoot").AddComponent<CIOSRoot>();
        // A second CIOSRoot must not replace the first instance.
        Assert.Same(first, CIOSRoot.INSTANCE);
        Engine.Frame();
        Assert.Contains("Appsflyer_Init -> uuid:" + Profile.userID, Game.Log);

        float start = Time.realtimeSinceStartup;
        Assert.True(Game.RunUntil(() => CIOSRoot.isInit, 6));
        // Init lands about four seconds after start. The range 3.9 to 5 allows for frame timing.
        Assert.InRange(Time.realtimeSinceStartup - start, 3.9f, 5);
        // Runs on a little longer to prove unity_init is sent only once.
        Game.RunUntil(() => false, 0.2f);
        Assert.Single(Regex.Matches(Game.Log, "EXE: type:click, content:unity_init"));
        Assert.Contains("EXE: type:get, content:test", Game.Log);
    }

    [Fact]
    public void MessagesFromTheIOSSidePlayOrStopTheMusicAndFinishTheShare()
    {
        Game.Reset();
        Game.Start();
        GameObject root = GameObject.Find("CIOSRoot");
        root.SendMessage("Recieve", "music_on");
        Assert.Equal("BG/menu", AudioManager.INSTANCE.bgPath);
        root.SendMessage("Recieve", "music_off");
        Assert.Null(AudioManager.INSTANCE.bgPath);
        root.SendMessage("Recieve", "share_finish");
        Assert.Contains("ShareManager: share finished", Game.Log);
    }

    [Fact]
    public void PaidUserIsUploadedAndRewardedTwoSecondsLater()
    {
        Game.Reset();
        Game.Start();
        CIOSRoot.INSTANCE.PaidUser("ann", "ann@mail.example", "123");
        Assert.Contains("Appsflyer_UploadUser -> ft_paid_user username:ann", Game.Log);
        Game.RunUntil(() => false, 1.8f);
        // There is no reward box before 1.8 seconds.
        Assert.Equal(0, MessageBox.INSTANCE.showingId);
        // Box 100 must show within the next second, about two seconds after the payment.
        Assert.True(Game.RunUntil(() => MessageBox.INSTANCE.showingId == 100, 1));
        Assert.Contains("energypackB x4 grenade x3 boxcopper x3", Game.Log);
    }
}
