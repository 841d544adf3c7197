/*
 * Vehicle selection tests begin every case on the TimeTrial vehicle screen for level 1 and drive
 * browsing, buying, upgrading, the rewarded video and the store. Each purchase is checked against
 * its price through UserCash and the saved status keys, with the cash set by the test where
 * needed. StoreController.paid decides whether store purchases succeed.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class VehicleSelectionTests : GameTest
{
    /// <summary>
    /// The constructor runs after the base first start, so each test begins on the vehicle screen.
    /// </summary>
    public VehicleSelectionTests() => Run("click MainMenuScript.TimeTrialModeClicked", "click LevelSelectionScript.LevelButtonClicked 0");

    [Fact]
    public void BrowsingShowsEachBusWithItsLockPriceAndArrows()
    {
        // Six slots run from Bus5 to Bus10; the left arrow hides on the first and the right arrow
        // on the last. The second slot is unlocked, the third shows the lock at 2000Xps and the
        // fifth costs 4000Xps.
        Assert.True(Shown("Bus5"));
        Assert.False(Shown("LeftArrow"));
        Run("click BusSelectionScriptNew.RightButtonClicked");
        Assert.True(Shown("Bus6"));
        Assert.False(Shown("locked"));
        Run("click BusSelectionScriptNew.RightButtonClicked");
        Assert.True(Shown("Bus7"));
        Assert.True(Shown("locked"));
        Assert.Equal("2000Xps", TextOf("BusPrice"));
        Run("click BusSelectionScriptNew.RightButtonClicked", "click BusSelectionScriptNew.RightButtonClicked",
            "click BusSelectionScriptNew.RightButtonClicked");
        Assert.True(Shown("Bus10"));
        Assert.False(Shown("RightArrow"));
        Run("click BusSelectionScriptNew.LeftButtonClicked");
        Assert.True(Shown("Bus9"));
        Assert.Equal("4000Xps", TextOf("BusPrice"));
    }

    [Fact]
    public void SelectingAnUnlockedBusStartsItsLevelAndALockedOneOffersToBuy()
    {
        // The third slot is locked, so select brings the not-enough-cash dialog, while the
        // unlocked second slot starts Level1 with Vehicle2.
        Run("click BusSelectionScriptNew.RightButtonClicked", "click BusSelectionScriptNew.RightButtonClicked",
            "click BusSelectionScriptNew.SelectButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog"));
        Run("click BusSelectionScriptNew.OkButtonNotEnoughCash", "click BusSelectionScriptNew.LeftButtonClicked",
            "click BusSelectionScriptNew.SelectButtonClicked");
        Assert.Equal("Level1", Engine.scene);
        Assert.True(Shown("Vehicle2"));
    }

    [Fact]
    public void BuyingAsksYesOrNoAndChargesTheSlotsPrice()
    {
        PlayerPrefs.SetInt("UserCash", 2500);
        // With 2500 cash the fourth slot still costs too much.
        Run("click BusSelectionScriptNew.RightButtonClicked", "click BusSelectionScriptNew.RightButtonClicked",
            "click BusSelectionScriptNew.RightButtonClicked", "click BusSelectionScriptNew.BuyButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog"));

        // The third slot costs 2000 and saves its status as Bus3Status; No leaves it at 0, Yes
        // sets 1 and leaves 2500 − 2000 = 500, saved and shown.
        Run("click BusSelectionScriptNew.OkButtonNotEnoughCash", "click BusSelectionScriptNew.LeftButtonClicked",
            "click BusSelectionScriptNew.BuyButtonClicked", "click BusSelectionScriptNew.NoButtonClickedBuyDialog");
        Assert.False(Shown("BuyDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bus3Status"));

        Run("click BusSelectionScriptNew.BuyButtonClicked", "click BusSelectionScriptNew.YesButtonClickedBuyDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus3Status"));
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("500", TextOf("Cash"));
    }

    [Fact]
    public void EngineUpgradeCosts500AndNeedsTheCash()
    {
        // With no cash the upgrade is refused and Car1EngineStatus stays 0.
        Run("click BusSelectionScriptNew.EngineUpgradeButtonClicked");
        Assert.True(Shown("NotEnoughCashDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car1EngineStatus"));

        // The upgrade leaves 1200 − 500 = 700 and shows the particle, which is gone within three
        // seconds.
        PlayerPrefs.SetInt("UserCash", 1200);
        Run("click BusSelectionScriptNew.EngineUpgradeButtonClicked");
        Assert.Equal(700, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1EngineStatus"));
        Assert.True(Shown("EngineUpgradeParticle"));
        Run("wait 3");
        Assert.False(Shown("EngineUpgradeParticle"));
    }

    [Fact]
    public void RewardedVideoPays500()
    {
        Assert.True(Shown("VideoButton"));
        // The video adds 500, so UserCash reads 500 and the Cash text shows it at once.
        Run("click BusSelectionScriptNew.VideoButtonClicked");
        Assert.Equal(500, PlayerPrefs.GetInt("UserCash"));
        Assert.Equal("500", TextOf("Cash"));
    }

    [Fact]
    public void UnlockAllIsRefusedUnpaidAndUnlocksEverythingPaid()
    {
        // Unpaid, unlock all changes no status and keeps its button.
        Run("click BusSelectionScriptNew.unlockAllButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Bus3Status"));
        Assert.True(Shown("unlockall"));

        StoreController.paid = true;
        // Paid, it sets slot 6 bus and engine statuses to 1, records InAppDone and hides the
        // button.
        Run("click BusSelectionScriptNew.unlockAllButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus6Status"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car6EngineStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("InAppDone"));
        Assert.False(Shown("unlockall"));
    }

    [Fact]
    public void InAppDoneUnlocksEverythingOnTheNextVisit()
    {
        // InAppDone alone unlocks the buses on the next visit to the screen, seen here on
        // Bus5Status.
        PlayerPrefs.SetInt("InAppDone", 1);
        Run("click BusSelectionScriptNew.BackButtonClicked", "click LevelSelectionScript.LevelButtonClicked 0");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus5Status"));
        Assert.False(Shown("unlockall"));
    }

    [Fact]
    public void BackGoesToLevelSelection()
    {
        Run("click BusSelectionScriptNew.BackButtonClicked");
        Assert.Equal("LevelSelection", Engine.scene);
    }

    [Fact]
    public void StoreSellsEachProductOnlyWhenPaidAndRestoresOnlyOnAppleDevices()
    {
        // Unpaid, each purchase fails with its product id printed; paid, the consumable and the
        // unlock-all product pass, and restore fails as unsupported on LinuxPlayer.
        var unpaid = Run("click Purchaser.BuyConsumable", "click Purchaser.BuySubscription");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'consumable'", unpaid);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'subscription'", unpaid);

        StoreController.paid = true;
        Assert.Contains("ProcessPurchase: PASS. Product: 'consumable'", Run("click Purchaser.BuyConsumable"));
        Assert.Contains("ProcessPurchase: PASS. Product: 'com.example.bikestunts.unlockall'", Run("click Purchaser.BuyNonConsumable"));
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Run("click Purchaser.RestorePurchases"));
    }
}
