/*
 * Store tests drive the main menu and store canvas through Play's scripted commands and check the
 * coin balance, PlayerPrefs counters and which store objects exist afterwards. OpenIAB.TestPay and
 * TestHold set up a paid or held purchase before the buy or restore call. Without them, purchases
 * and restores are expected to grant nothing and log a failure. Grants are checked after waiting 1
 * to 1.5 seconds.
 */
using OnePF;
using UnityEngine;
using Xunit;
using static Play;

public class StoreTests
{
    /// <summary>
    /// Opens the store from the main menu, waits two frames and then calls storeCan EndFrame before
    /// a test acts on the store.
    /// </summary>
    static void OpenStore()
    {
        ToMain();
        Run("call mainMenu StoreButton");
        Run("frames 2");
        Run("call storeCan EndFrame");
    }

    /// <summary>
    /// Keys never set read as 0, so a sum of Pref values counts how many of those flags were set.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }

    [Fact]
    public void StoreSellsIdolsAndCharactersForCoinsAndClosesBackToTheMenu()
    {
        if (Fresh()) return;
        ToMain();
        Run("call mainMenu moneydebug");
        Run("call mainMenu StoreButton");
        Run("frames 2");
        // moneydebug must leave 100,000 coins, shown with a thousands separator.
        Assert.Equal("100,000", Text("moneyTxt"));
        Run("call StoreCanvas idol5");
        Run("wait 1.5");
        Run("call StoreCanvas ClownBuy");
        Run("wait 1.5");
        // Five idols and the clown together cost 14,000 (100,000 − 86,000), and both the balance
        // and its label must follow.
        Assert.Equal(86000, Coins);
        Assert.Equal("86,000", Text("moneyTxt"));
        Assert.Equal(5, Pref("idol"));
        // Only the sum is checked, so it holds when both flags read 1.
        Assert.Equal(2, Pref("clownunlock") + Pref("boostbuy"));
        // A bought character's price label is removed, while unbought ones such as the ski keep
        // theirs.
        Assert.Null(Find("priceClown"));
        Assert.NotNull(Find("priceSki"));
        // Escape and the back button must both close the store and return to MainCan, and Escape
        // also clears windowOpen.
        Run("key Escape");
        Assert.Null(Find("storeCan"));
        Assert.NotNull(Find("MainCan"));
        Assert.False(Script<mainMenu>().windowOpen);
        Run("call mainMenu StoreButton");
        Find("backButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Run("frames 5");
        Assert.Null(Find("storeCan"));
        Assert.NotNull(Find("MainCan"));
        NoErrors();
    }

    [Fact]
    public void PaidLargePackIsConsumedThenGrantsCoinsIdolsUnlocksAndIsLogged()
    {
        if (Fresh()) return;
        OpenStore();
        // TestPay marks large_pack as paid at 9.99 USD. The grant must not appear on the next
        // frame, only after the 1.5 s wait.
        OpenIAB.TestPay("large_pack", "9.99", "USD");
        Run("call StoreCanvas BuyLargePack");
        Run("frames 1");
        Assert.Equal(0, Coins);
        Run("wait 1.5");
        Assert.Equal(50000, Coins);
        Assert.Equal("50,000", Text("moneyTxt"));
        Assert.Equal(40, Pref("idol"));
        // The pack sets four flags and 40 idols, and its log line carries the store price as
        // revenue and the 50,000 coins as quantity.
        Assert.Equal(4, Pref("clownunlock") + Pref("pirateunlock") + Pref("boostbuy") + Pref("pack"));
        Assert.True(Logged("AppsFlyer: af_purchase af_currency=USD, af_revenue=9.99, af_quantity=50000"));
        Assert.NotNull(Find("fishPanel"));
        Assert.Null(Find("PackageButton"));
        NoErrors();
    }

    [Fact]
    public void RobotLockOpensOnlyOnceAllFiveAreOwned()
    {
        if (Fresh()) return;
        // Four characters are pre-unlocked, so only the robot lock and the fly boost stand between
        // the player and the robot.
        foreach (string c in new[] { "clown", "ski", "pirate", "strong" }) PlayerPrefs.SetInt(c + "unlock", 1);
        OpenStore();
        Coins = 1070000;
        Assert.NotNull(Find("robotLock"));
        // With the lock still shown, RobotBuy must change nothing.
        Run("call StoreCanvas RobotBuy");
        Assert.Equal(0, Pref("robotunlock"));
        Run("call StoreCanvas BoostButton");
        Run("call StoreCanvas FlyBuy");
        Assert.Null(Find("robotLock"));
        Run("call StoreCanvas RobotBuy");
        // Fly plus robot must cost exactly the 1,070,000 given.
        Assert.Equal(0, Coins);
        Assert.Equal(1, Pref("robotunlock"));
        Assert.Null(Find("priceRobot"));
        NoErrors();
    }

    [Fact]
    public void RefusedBuySpendsNothingAndOpensTheFishTab()
    {
        if (Fresh()) return;
        PlayerPrefs.SetInt("clownunlock", 1);
        OpenStore();
        // 29,999 coins is below the ski price. A refused buy switches to fishPanel instead of
        // boostPanel and spends nothing.
        Coins = 29999;
        Run("call StoreCanvas SkiBuy");
        Assert.NotNull(Find("fishPanel"));
        Assert.Null(Find("boostPanel"));
        Run("call StoreCanvas BoostButton");
        // Buying an already owned clown and 200 idols with too few coins must also spend nothing.
        Run("call StoreCanvas ClownBuy");
        Run("call StoreCanvas idol200");
        Run("wait 1.5");
        Assert.Equal(29999, Coins);
        Assert.Equal(0, Pref("skiunlock") + Pref("idol"));
        Assert.NotNull(Find("fishPanel"));
        NoErrors();
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothing()
    {
        if (Fresh()) return;
        OpenStore();
        // No TestPay was set, so both buys and the restore must fail. The fish_500000 failure is
        // logged and no af_purchase line appears.
        Run("call StoreCanvas BuySmallPack");
        Run("call StoreCanvas BuyFish500000");
        Run("call mainMenu Restore");
        Run("wait 1.5");
        Assert.Equal(0, Coins + Pref("idol") + Pref("pack") + Pref("clownunlock"));
        Assert.True(Logged("purchaseFailedEvent: Purchase of fish_500000 not paid"));
        Assert.False(Logged("af_purchase"));
        NoErrors();
    }

    [Fact]
    public void RestoreGrantsAHeldPurchaseOnce()
    {
        if (Fresh()) return;
        ToMain();
        // TestHold marks fish_20000 as already owned. The first Restore grants 20,000 and the
        // second must not grant it again.
        OpenIAB.TestHold("fish_20000", "1.99", "USD");
        Run("call mainMenu Restore");
        Run("wait 1");
        Assert.Equal(20000, Coins);
        Run("call mainMenu Restore");
        Run("wait 1");
        Assert.Equal(20000, Coins);
        Assert.True(Logged("af_quantity=20000"));
        NoErrors();
    }
}
