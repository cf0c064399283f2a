using Player;
using Server;
using UnityEngine;
using Xunit;

// The config of the server stand-in: banner from level 3, result ads from level 4 every 3rd level, the shop's
// free hint from level 3 and the free-hint icon from level 5, each 5 a day; ad units for plans A and B.
public class AdsTests
{
    // A player who has passed the given levels and seen the bonus-word tip (TutorialManager shows it on a level
    // with a bonus word, letters locked until "got it"), on the menu with today's reward claimed, once the user id
    // (and with it the plan and the ad units) has arrived.
    static GamePlayer StartAt(string data, int level, string pref = null, int value = 1)
    {
        TestGame.SetPref(data, "BONOUS_WORD", 1);
        if (pref != null)
            TestGame.SetPref(data, pref, value);
        GamePlayer game = TestGame.StartLater(data, level, level);
        WaitForUserId(game);
        return game;
    }

    static void WaitForUserId(GamePlayer game)
    {
        for (int i = 0; i < 60 && AdsManager.Instance.mOsType != EnumOSType.android; i++)
            game.Run("wait 0.5");
        Assert.Equal(EnumOSType.android, AdsManager.Instance.mOsType);
    }

    static void PassLevel(GamePlayer game)
    {
        foreach (WordStruct ws in GameLevelController.Instance.curGameLevel.wordsList)
            game.Run("drag " + ws.word);
        game.Run("wait 2");
    }

    static bool Shown(AdsType type)
    {
        return AdsManager.Instance.mLastAdsShowTime.ContainsKey(type);
    }

    [Fact]
    public void PassingALevelInTheResultBandShowsTheResultAdUnderTheBanner()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 3);
        Assert.True(BannerAdsManager.Instance.IsLoaded());
        game.Run("tap MainUI.OnPressPlayHanlder");
        Assert.True(InterstitialAdsManager.Instance.IsLoaded(AdsType.GAME_RESULT));
        Assert.False(Shown(AdsType.GAME_RESULT));

        PassLevel(game);
        Assert.StartsWith("screens: PlayUI, PopupLevelPassUI\n", game.Run("screen"));
        Assert.True(Shown(AdsType.GAME_RESULT));
        Assert.Equal("GameResultAdsLevel_22: 4\n", game.Run("prefs GameResultAdsLevel_22"));
        game.Run("quit");
    }

    [Fact]
    public void LeavingThePlayScreenShowsTheExitAd()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 3);
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("tap PlayUI.OnPressBack");
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));
        Assert.True(Shown(AdsType.GAME_EXIT));

        // The remove-ads tip its closing started on the left play screen does not take the shop button with it.
        game.Run("tap MainUI.OnPressPlayHanlder");
        Assert.Contains("[tap PlayUI.OnPressShop]", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void ComingBackAfterMoreThanAMinuteShowsTheStartAdFromTheSecondTime()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 3);
        game.Run("pause");
        game.Run("wait 61");
        game.Run("resume");
        Assert.Equal("freshman: 1\n", game.Run("prefs freshman"));
        Assert.False(Shown(AdsType.GAME_START));

        game.Run("pause");
        game.Run("wait 30");
        game.Run("resume");
        Assert.False(Shown(AdsType.GAME_START));

        game.Run("pause");
        game.Run("wait 61");
        game.Run("resume");
        Assert.True(Shown(AdsType.GAME_START));
        game.Run("quit");
    }

    [Fact]
    public void TheFreeHintIconPaysOnceAndCountsTowardItsDailyCap()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 5);
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("wait 3");
        Assert.Contains("[tap FreeCoins.OnPressFreeHitAdsHandler]", game.Run("screen"));
        int coins = CurrencyController.getCoins();

        Assert.Equal("", game.Run("tap FreeCoins.OnPressFreeHitAdsHandler"));
        game.Run("wait 3");
        Assert.Equal(coins + 25, CurrencyController.getCoins());
        Assert.Equal("iconfreetimes: 1\n", game.Run("prefs iconfreetimes"));
        Assert.DoesNotContain("FreeCoins", game.Run("screen"));
        game.Run("wait 5");
        Assert.Equal(coins + 25, CurrencyController.getCoins());

        // With 4 watched today a level start loads another video; the 5th reaches the cap and none loads.
        PlayerPrefs.SetInt("iconfreetimes", 4);
        GameLevelController.Instance.StartNextLevel();
        game.Run("wait 1");
        Assert.True(RewardVideoManager.Instance.isLoaded(AdsType.FREE_HINT_ICON));
        RewardVideoManager.Instance.showAd(AdsType.FREE_HINT_ICON);
        game.Run("wait 3");
        Assert.Equal(coins + 50, CurrencyController.getCoins());
        Assert.Equal("iconfreetimes: 5\n", game.Run("prefs iconfreetimes"));
        GameLevelController.Instance.StartNextLevel();
        game.Run("wait 1");
        Assert.False(RewardVideoManager.Instance.isLoaded(AdsType.FREE_HINT_ICON));
        game.Run("quit");
    }

    [Fact]
    public void ClosingTheShopOnThePlayScreenOffersAFreeHintForAVideo()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 3);
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("tap PlayUI.OnPressShop");
        UIManager.Instance.Hide(UIManager.Instance.ShopUIName);
        game.Run("wait 1");
        Assert.StartsWith("screens: PlayUI, PopUpFreeTipUI\n", game.Run("screen"));
        int coins = CurrencyController.getCoins();

        game.Run("tap PopUpFreeTipUI.OnPressReceiveHandler");
        game.Run("wait 2");
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        Assert.Equal(coins + 25, CurrencyController.getCoins());
        Assert.Equal("popfreetimes: 1\n", game.Run("prefs popfreetimes"));
        game.Run("quit");
    }

    [Fact]
    public void ANativeAdOpensThePopUpThatRecordsItAndPassesTheClickOn()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 3, "adDivideType", 0);
        Assert.Equal(EnumPlanType.enumPlanB, AdsManager.Instance.mPlanType);
        // A native exit ad shows as the exit ad once loaded.
        NativeAdsManager.Instance.LoadAds(AdsType.GAME_EXIT);
        game.Run("wait 1");
        Assert.True(Shown(AdsType.GAME_EXIT));
        game.Run("tap PopupAdsUI.OnPressClose");

        NativeAdsManager.Instance.LoadAds(AdsType.GAME_RESULT);
        game.Run("wait 1");
        Assert.True(NativeAdsManager.Instance.IsLoaded(AdsType.GAME_RESULT));

        NativeAdsManager.Instance.ShowAds(AdsType.GAME_RESULT);
        game.Run("wait 1");
        string screen = game.Run("screen");
        Assert.StartsWith("screens: MainUI, PopUpAdsUI\n", screen);
        Assert.Contains("PopUpAdsUI/Currobj/TitleText: Title 0000000000000000_2000000000000017\n", screen);
        Assert.Contains("PopUpAdsUI/Currobj/BodyText: Body 0000000000000000_2000000000000017\n", screen);
        Assert.Contains("PopUpAdsUI/Currobj/OnPressAdsHandler/CallToActionText: Action 0000000000000000_2000000000000017\n", screen);
        Assert.True(Shown(AdsType.GAME_RESULT));

        game.Run("tap PopupAdsUI.OnPressAdsHandler");
        Assert.Equal(1, Blog.Instance.click_native_result);
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void ThePlanFollowsTheStoredSplitElseTheUserType()
    {
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.Start(data);
        WaitForUserId(game);
        // TestGame's server gives user type 2, an even one.
        Assert.Equal(EnumPlanType.enumPlanA, AdsManager.Instance.mPlanType);
        game.Run("quit");

        // A stored split of 1 picks plan C, any other plan B, whatever the user type.
        TestGame.SetPref(data, "adDivideType", 1);
        game = TestGame.Start(data);
        WaitForUserId(game);
        Assert.Equal(EnumPlanType.enumPlanC, AdsManager.Instance.mPlanType);
        game.Run("quit");
        TestGame.SetPref(data, "adDivideType", 0);
        game = TestGame.Start(data);
        WaitForUserId(game);
        Assert.Equal(EnumPlanType.enumPlanB, AdsManager.Instance.mPlanType);
        game.Run("quit");

        LocalServer server = new LocalServer { UserType = 3 };
        game = TestGame.StartOn(server.Url, TestGame.NewDataFolder());
        WaitForUserId(game);
        Assert.Equal(EnumPlanType.enumPlanB, AdsManager.Instance.mPlanType);
        game.Run("quit");
        server.Stop();
    }

    [Fact]
    public void ResultAdsFollowTheLevelBands()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        // Each side of each band's edge: from 4 every 3rd level, from 30 every 2nd; the last band's start only
        // ends the bands.
        int[] allowed = { 4, 30 };
        int[] denied = { 3, 29, 99999, 100000 };
        foreach (int level in allowed)
        {
            PlayerPrefs.SetInt("CurrLevel22", level);
            PlayerPrefs.SetInt("MaxLevel22", level + 10);
            Assert.True(AdsManager.Instance.checkResultAdsLevelAllow(), "level " + level);
        }
        foreach (int level in denied)
        {
            PlayerPrefs.SetInt("CurrLevel22", level);
            PlayerPrefs.SetInt("MaxLevel22", level + 10);
            Assert.False(AdsManager.Instance.checkResultAdsLevelAllow(), "level " + level);
        }

        // On the highest level the last result ad must also be a band's interval away.
        PlayerPrefs.SetInt("CurrLevel22", 10);
        PlayerPrefs.SetInt("MaxLevel22", 10);
        PlayerPrefs.SetInt("GameResultAdsLevel_22", 8);
        Assert.False(AdsManager.Instance.checkResultAdsLevelAllow());
        PlayerPrefs.SetInt("GameResultAdsLevel_22", 7);
        Assert.True(AdsManager.Instance.checkResultAdsLevelAllow());
        game.Run("quit");
    }

    [Fact]
    public void APaidPlayerGetsNoBannerInterstitialOrFreeHintIcon()
    {
        GamePlayer game = StartAt(TestGame.NewDataFolder(), 6, AdsManager.PrefKey_PaidPlayers);
        game.Run("tap MainUI.OnPressPlayHanlder");
        game.Run("wait 3");
        Assert.False(BannerAdsManager.Instance.IsLoaded());
        Assert.False(InterstitialAdsManager.Instance.IsLoaded(AdsType.GAME_RESULT));
        Assert.DoesNotContain("FreeCoins", game.Run("screen"));
        // The shop's free hint video ignores purchases.
        Assert.True(AdsManager.Instance.isLoaded(AdsType.CLOSE_SHOP_FREE_HINT));

        PassLevel(game);
        Assert.StartsWith("screens: PlayUI, PopupLevelPassUI\n", game.Run("screen"));
        Assert.True(AdsManager.Instance.checkResultAdsLevelAllow());
        Assert.False(Shown(AdsType.GAME_RESULT));
        game.Run("quit");
    }
}
