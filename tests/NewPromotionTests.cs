using UnityEngine;
using System;
using System.Reflection;
using System.Threading;
using Xunit;

public class NewPromotionTests
{
    static WeaponMasterSales Sales
    {
        get { return Menu.INSTANCE.mWeaponMasterSales; }
    }

    [Fact]
    public void MainMenuOffersSalesToVerifiedAdultsOnlyOnceInFiveMinutes()
    {
        Game.Reset();
        // A verified 17-year-old is offered nothing, so no screen logs "shows".
        Game.Player(17);
        Game.Start();
        Assert.True(NewPromotion.CanLauchMainMenuSales());
        NewPromotion.LauchMainMenuSales();
        Assert.DoesNotContain("shows", Game.Log);
        // At 18 the month card shows.
        Game.Player(18);
        NewPromotion.LauchMainMenuSales();
        Assert.Contains("MenuMonthCard shows", Game.Log);
        // After one main-menu sale, the next is refused within five minutes.
        Assert.False(NewPromotion.CanLauchMainMenuSales());
        NewPromotion.LauchMainMenuSales();
        Assert.DoesNotContain("WeaponMasterSales shows", Game.Log);
    }

    [Theory]
    [InlineData(false, "", "MenuMonthCard shows")]
    [InlineData(true, "", "WeaponMasterSales shows package 14")]
    [InlineData(true, "14 21 22", "WeaponMasterSales shows package 23")]
    [InlineData(true, "14 21 22 23", null)]
    public void FirstMainMenuSaleIsTheMonthCardThenPackage14ThenATopPackage(bool monthCardRuns, string bought, string shown)
    {
        Game.Reset();
        if (monthCardRuns)
        {
            // A month card ending tomorrow counts as running, so the offer moves on to the
            // packages.
            PlayerPrefs.SetString("MonthCardEnd", DateTime.Now.AddDays(1).ToString());
        }
        foreach (string index in bought.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            PlayerPrefs.SetInt("PackageBought_" + index, 1);
        }
        Game.Start();
        // Private, so it is called by reflection.
        typeof(NewPromotion).GetMethod("ShowLauchMainMenuSales", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        Assert.Equal(shown == null, !Game.Log.Contains("shows"));
        if (shown != null)
        {
            Assert.Contains(shown, Game.Log);
        }
    }

    [Fact]
    public void WeaponMenuOffersATopPackageFirstThenPackage15()
    {
        Game.Reset();
        Game.Start();
        Assert.True(NewPromotion.CanLaunchMissionMenuSales());
        NewPromotion.LaunchWeaponMenuSales();
        // The top package is picked at random from 21 to 23.
        Assert.InRange(Sales.packageIndex, 21, 23);
        NewPromotion.ShowTopPackageSales();
        Assert.InRange(Sales.packageIndex, 21, 23);
        PlayerPrefs.SetInt("PackageBought_21", 1);
        PlayerPrefs.SetInt("PackageBought_22", 1);
        PlayerPrefs.SetInt("PackageBought_23", 1);
        // With all top packages bought, the mission menu has nothing to offer.
        Assert.False(NewPromotion.CanLaunchMissionMenuSales());
        Thread.Sleep(1100);
        NewPromotion.LaunchWeaponMenuSales();
        Assert.Equal(15, Sales.packageIndex);
    }

    [Fact]
    public void PackageSaleRunsItsEndActionOnceWhenClosedOrAtOnceWhenBought()
    {
        Game.Reset();
        Game.Start();
        int ended = 0;
        NewPromotion.ShowWeaponMasterSales(() => ended++);
        Assert.Equal(15, Sales.packageIndex);
        NewPromotion.ShowM60PackageSales(() => ended++);
        Assert.Equal(18, Sales.packageIndex);
        Assert.Equal(0, ended);
        Game.Click("WeaponMasterSales", "OnClickClose");
        // The second close finds the end action already cleared, so ended stays 1.
        Game.Click("WeaponMasterSales", "OnClickClose");
        Assert.Equal(1, ended);
        PlayerPrefs.SetInt("PackageBought_15", 1);
        // A bought package is not shown, and its end action runs at once.
        NewPromotion.ShowWeaponMasterSales(() => ended++);
        Assert.Equal(2, ended);
    }
}
