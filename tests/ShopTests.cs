/*
 * Exercises the shop and the promotions around it: the product list and prices from the bundled
 * config, buys and purchase messages that leave the coins alone, a server shop config that shows a
 * promotion before the shop, a pending shop fix claimed from the menu, and which offer each
 * trigger shows. Tests that need a server build a LocalServer from three JSON strings (pack, shop
 * config and shop fixes) and stop it at the end. The last test instead edits JsonManager's config
 * in place and calls SetActivityConfig before each trigger. A prefs answer of "(none)" means the
 * key was never written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Player;
using Server;
using UnityEngine;
using Xunit;

// The bundled shop config: group A sells a1_coin400 ($0.99) to a1_coin16000 ($19.99), group B a2_coin240 ($0.99) to
// a2_coin6240 ($19.99); its one activity, a1_activity, gives 2400 coins for $2.99 instead of $9.99.
public class ShopTests
{
    [Fact]
    public void TheShopListsTheProductsWithPricesAndABuyLeavesTheCoinsAndTheShop()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        Assert.Equal("", game.Run("tap PlayUI.OnPressShop"));
        string screen = game.Run("screen");
        Assert.StartsWith("screens: PlayUI, PopUpShopUI\n", screen);
        // The drawn group's five products are listed.
        Assert.Equal(5, screen.Split('\n').Count(x => x.StartsWith("PopUpShopUI/Currobj/ItemParent/ItemPrefab/CoinsText: ")));
        Assert.Contains("ItemPrefab/PriceText: $0.99\n", screen);
        Assert.Contains("ItemPrefab/PriceText: $19.99\n", screen);
        // The coins the drawn group's top product names.
        Assert.Contains("ItemPrefab/CoinsText: " + (JsonManager.shopDevide == 0 ? 16000 : 6240) + "\n", screen);
        Assert.Contains("PopUpShopUI/Currobj/NoAdsObj/NoAdsPriceText: $1.99\n", screen);

        Assert.Equal("", game.Run("tap ShopItem.OnPressBuyBtn $19.99"));
        Assert.Equal("", game.Run("tap PopUpShopUI.OnPressNoAdsBtn"));
        // Neither tap changes the screen dump, and Coins is never written.
        Assert.Equal(screen, game.Run("screen"));
        Assert.Equal("Coins: (none)\n", game.Run("prefs Coins"));

        Assert.Equal("", game.Run("tap PopUpShopUI.OnPressCloseBtn"));
        Assert.StartsWith("screens: PlayUI\n", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void APurchaseMessageHandedToTheListenerGrantsNothing()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        game.Run("tap PlayUI.OnPressShop");
        game.Run("tap ShopItem.OnPressBuyBtn $0.99");
        // Buy_ProductID holds the sku of the product just tapped; the message below is built from
        // it so that it matches.
        string sku = PopUpShopUI.Buy_ProductID;
        // The fields are joined with "&": the order id GPA.0001 comes second, and the sku appears
        // third and again inside the JSON.
        com.unity3d.player.UnityPlayer.UnitySendMessage("GoogleZendatoIABEventLisener", "onIabPurchaseFinished",
            "payload&GPA.0001&" + sku + "&c2lnbmF0dXJl&{\"productId\":\"" + sku + "\"}&token");
        game.Run("wait 2");
        Assert.Equal("Coins: (none)\n", game.Run("prefs Coins"));
        // Nothing is stored under the order id, and the shop stays open.
        Assert.Equal("GPA.0001: (none)\n", game.Run("prefs GPA.0001"));
        Assert.StartsWith("screens: PlayUI, PopUpShopUI\n", game.Run("screen"));
        game.Run("quit");
    }

    [Fact]
    public void AShopConfigThatPromotesBeforeTheShopShowsThePromotionFirst()
    {
        string folder;
        // activityBeforeShop 1 with promotionUserType 3, which covers both groups, shows the
        // bundled a1_activity when the shop opens.
        LocalServer server = TestGame.Server("{}", "{\"activityBeforeShop\":1,\"promotionUserType\":3}", "{}", out folder);
        GamePlayer game = TestGame.StartOn(server.Url, TestGame.NewDataFolder());
        game.Run("tap PlayUI.OnPressShop");
        string screen = game.Run("screen");
        Assert.StartsWith("screens: PlayUI, PopUpShopUI, PopUpPromoteActivityUI\n", screen);
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/CoinsNumText: 2400\n", screen);
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/CurrPriceText: $2.99\n", screen);
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/OriginalPriceText: $9.99\n", screen);
        // 1 − 2.99 / 9.99 is about 0.70, shown as 70%.
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/CoinsDisText: 70%\n", screen);
        Assert.Equal("Pref_LogPromotionSource: PROMOTION_BEFORE_SHOP\n", game.Run("prefs Pref_LogPromotionSource"));

        game.Run("tap PopUpPromoteActivityUI.OnPressCloseEvent");
        Assert.StartsWith("screens: PlayUI, PopUpShopUI\n", game.Run("screen"));

        // A store price with a decimal comma: the original price worked out from it keeps the comma, as it does a
        // dot on a device whose own decimal mark is a comma.
        com.unity3d.player.UnityPlayer.UnitySendMessage("GoogleZendatoIABEventLisener", "onQueryInventoryFinished", "a1_activity!2,99 €#");
        game.Run("wait 0.1");
        // Showing the pop-up again redraws it with the new store price.
        UIManager.Instance.Show(UIManager.Instance.PopUpPromoteActivityUIName);
        screen = game.Run("screen");
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/CurrPriceText: 2,99 €\n", screen);
        // 2.99 / 0.3 is about 9.967, which rounds to 9.97, written back with the comma.
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/OriginalPriceText: 9,97 €\n", screen);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as its decimal mark, yet a dot price still gives a dot result. The
        // old culture is put back afterwards.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Equal("$9.97", PopUpPromoteActivityUI.GetOriPrice("$2.99", 0.3f));
        CultureInfo.CurrentCulture = culture;
        game.Run("quit");
        server.Stop();

        // A player drawn into group B on an earlier launch gets the offer meant for group B.
        server = TestGame.Server("{}", "{\"activityBeforeShop\":1,\"promotionUserType\":1,\"activitiesA\":[{\"ProductID\":\"a2_activity\",\"Price\":0.99,\"PriceOri\":2.99,\"ActivityDis\":0.33,\"ActivityCoinsNum\":720}]}", "{}", out folder);
        string data = TestGame.NewDataFolder();
        TestGame.SetPref(data, "shopDevide", 1);
        game = TestGame.StartOn(server.Url, data);
        game.Run("tap PlayUI.OnPressShop");
        screen = game.Run("screen");
        Assert.StartsWith("screens: PlayUI, PopUpShopUI, PopUpPromoteActivityUI\n", screen);
        Assert.Contains("PopUpPromoteActivityUI/Currobj/CoinsObj/CoinsNumText: 720\n", screen);
        game.Run("quit");
        server.Stop();
    }

    [Fact]
    public void APendingShopFixIsClaimedOnceOnTheMenuAndReported()
    {
        string folder;
        // One pending fix under the key 100001 grants 500 coins with type 2.
        LocalServer server = TestGame.Server("{}", "{}", "{\"100001\":{\"coins\":500,\"type\":2}}", out folder);
        string data = TestGame.NewDataFolder();
        GamePlayer game = TestGame.StartOn(server.Url, data);
        game.Run("tap PlayUI.OnPressBack");
        string screen = game.Run("screen");
        // Going back to the menu shows the fix pop-up over MainUI.
        Assert.StartsWith("screens: MainUI, PopUpShopFixUI\n", screen);
        Assert.Contains("PopUpShopFixUI/Currobj/TitleText: <color=#ce3702>+500</color>\n", screen);
        Assert.Equal("", game.Run("tap PopUpShopFixUI.OnPresClaimBtn"));
        // 700 is the fresh folder's 200 coins plus the 500.
        Assert.Equal("Coins: 700\n", game.Run("prefs Coins"));
        Assert.StartsWith("screens: MainUI\n", game.Run("screen"));
        game.Run("quit");
        // The claim is reported to the server with its uid, value and type.
        Assert.Contains("patchreport uid=100001&val=500&type=2", File.ReadAllText(Path.Combine(folder, "log.txt")));

        game = TestGame.StartOn(server.Url, data);
        game.Run("tap PlayUI.OnPressBack");
        // On the next launch the fix counts as claimed: no pop-up appears and the coins stay at
        // 700.
        Assert.DoesNotContain("PopUpShopFixUI", game.Run("screen"));
        Assert.Equal("Coins: 700\n", game.Run("prefs Coins"));
        game.Run("quit");
        server.Stop();
    }

    [Fact]
    public void ThePromotionChoiceForEachFlagAndUserType()
    {
        GamePlayer game = TestGame.Start(TestGame.NewDataFolder());
        PromotionsManager promotions = PromotionsManager.Instance;
        ShopConfig config = JsonManager.Instance.mShopConfig;
        // A coins offer and the remove-ads offer are added to group A's activities.
        config.activitiesA.Add(new ProductActivityInfo { ProductID = promotions.ActivityIDCoinsP1_2, ActivityCoinsNum = 1000, Price = 1.99f, PriceOri = 3.99f, ActivityDis = 0.5f });
        config.activitiesA.Add(new ProductActivityInfo { ProductID = promotions.ActivityIDRemoveAD, ActivityCoinsNum = 100, Price = 2.99f });
        // The cool-downs are set low so the four triggers can run back to back.
        config.activityCD = 0;
        config.dayLoginCD = 0;
        config.levelCD = 1;
        // The order of this array sets each position in a result: login, level pass, ad close and
        // shop show.
        Action[] triggers = { () => promotions.OnGameLoginIn(), promotions.OnGameLevelPass, promotions.OnAdClose, promotions.OnShopShow };

        // What each trigger shows: its source and product, "-" for nothing.
        Func<int, int, int, string> shown = (flag, userType, group) =>
        {
            // Exactly one of the four flags is on per call. SetActivityConfig must run after these
            // edits for them to reach the offers.
            config.activityAfterLogin = flag == 0 ? 1 : 0;
            config.activityAfterLevel = flag == 1 ? 1 : 0;
            config.activityAfterAd = flag == 2 ? 1 : 0;
            config.activityBeforeShop = flag == 3 ? 1 : 0;
            config.promotionUserType = userType;
            JsonManager.shopDevide = group;
            JsonManager.Instance.SetActivityConfig();
            List<string> results = new List<string>();
            foreach (Action trigger in triggers)
            {
                // Both values are reset to "-" before each trigger, so a trigger that shows
                // nothing reads as "-".
                PlayerPrefs.SetString(PromotionsManager.Pref_LogPromotionSource, "-");
                JsonManager.Instance.CurrentActivityID = "-";
                trigger();
                string source = PlayerPrefs.GetString(PromotionsManager.Pref_LogPromotionSource);
                results.Add(source == "-" ? "-" : source + " " + JsonManager.Instance.CurrentActivityID);
            }
            return string.Join(", ", results);
        };

        // Each flag shows the remove-ads offer at its own moment only (before the shop: the test above).
        Assert.Equal("PROMOTION_AFTER_LOGIN a_activity_removeads, -, -, -", shown(0, 3, 0));
        Assert.Equal("-, PROMOTION_AFTER_LEVEL a_activity_removeads, -, -", shown(1, 3, 0));
        Assert.Equal("-, -, PROMOTION_AFTER_AD a_activity_removeads, -", shown(2, 3, 0));

        // Without ads, the coins offer of the user's group; type 1 targets group B, 2 group A, 3 both, 0 none.
        AdsManager.setBuyNoAds();
        Assert.Equal("-, -, -, PROMOTION_BEFORE_SHOP a1_activity", shown(3, 3, 0));
        Assert.Equal("-, -, -, PROMOTION_BEFORE_SHOP a2_activity", shown(3, 3, 1));
        Assert.Equal("-, -, -, -", shown(3, 1, 0));
        Assert.Equal("-, -, -, PROMOTION_BEFORE_SHOP a2_activity", shown(3, 1, 1));
        Assert.Equal("-, -, -, PROMOTION_BEFORE_SHOP a1_activity", shown(3, 2, 0));
        Assert.Equal("-, -, -, -", shown(3, 2, 1));
        Assert.Equal("-, -, -, -", shown(3, 0, 0));

        // A purchase stops it, and a paying user gets none.
        promotions.OnPurchaseFinish("a1_coin400");
        triggers[3]();
        Assert.Equal("-", PlayerPrefs.GetString(PromotionsManager.Pref_LogPromotionSource));
        // A paid player gets nothing, even with type 3 and group 0, which showed a1_activity
        // above.
        AdsManager.setPaidPlayer();
        Assert.Equal("-, -, -, -", shown(3, 3, 0));
        game.Run("quit");
    }
}
