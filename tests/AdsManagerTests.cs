/*
 * Uses xUnit to launch scenes through Scenes, then checks the printed lines and the scripts'
 * static state, with the Lines, Count and TapOn helpers of GameTest. The tests cover the ads
 * manager's start order and its fallback from one XML source to the next. They also cover ad
 * pacing and no-ads, the back key with the more-games web view, the menu and facts buttons, and
 * which fact the facts page shows for a level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsManagerTests : GameTest
{
    [Fact]
    public void StartSignsInInitsLoadsTheXmlInOrderAndRequestsTheInterstitial()
    {
        // The expected order needs the primary URL to fail with a message starting "Could not
        // find", so this backup file is what loads.
        string backup = Path.Combine(Path.GetTempPath(), "backup-allcomman.xml");
        File.WriteAllText(backup, "<games><game id=\"25\" interstitial=\"0\" /></games>");
        AdIDs.BACKUP_XML_URL = "file://" + backup;
        Scenes.Launch("menupage");
        Scenes.Wait(1);
        string[] expected = { "PlayGameServices.authenticate", "FacebookAndroid.init", "TwitterAndroid.init",
            "WWW " + AdIDs.XML_URL + ": Could not find", "AdMobAndroid.requestInterstital", "WWW " + AdIDs.BACKUP_XML_URL + ": loaded", " Successfully authenticated" };
        // Index of the first line starting with each expected text; -1 means never printed, and
        // the indexes must ascend, so each step printed after the one before it.
        int[] order = expected.Select(e => Array.FindIndex(Lines, l => l.StartsWith(e))).ToArray();
        Assert.DoesNotContain(-1, order);
        Assert.Equal(order.OrderBy(i => i), order);
        // The backup's entry, not the bundled one, decides: it lists MENU.
        BribeviaAdsManager.Instance.ShowAd(GameState.MENU);
        // interstitial="0" lists MENU, whose GameState number is 0.
        Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
    }

    [Fact]
    public void ShowAdFallsBackToTheBundledXmlAndShowsListedStatesOncePerMinuteUntilNoAds()
    {
        Scenes.Launch("menupage");
        Scenes.Wait(1);
        BribeviaAdsManager ads = BribeviaAdsManager.Instance;
        ads.ShowAd(GameState.MENU);
        ads.ShowAd(GameState.LEVELCOMPLETE);
        // One second after launch neither state gets an ad.
        Assert.Equal(0, Count("AdMobAndroid.displayInterstital"));
        // 61 seconds is about 1220 frames of 0.05 s, past the minute.
        Scenes.Wait(61);
        // The menu ad is used up: asking on MENU again shows none and must not hold back the next ad.
        ads.ShowAd(GameState.MENU);
        ads.ShowAd(GameState.LEVELCOMPLETE);
        Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
        PlayerPrefs.SetString(gameEnum.NoAds, "true");
        // Another minute has passed, so only NoAds can hold back this ad.
        Scenes.Wait(61);
        ads.ShowAd(GameState.LEVELCOMPLETE);
        Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
    }

    [Fact]
    public void BackKeyHidesMoreGamesThenOpensAndClosesTheExitView()
    {
        Scenes.Launch("menupage");
        Scenes.Frame();
        // The more-games view lives on the ads manager object that Launch made.
        BribeviaMoreGames view = BribeviaAdsManager.Instance.GetComponent<BribeviaMoreGames>();
        TapOn("moregames_btn");
        Assert.True(BribeviaMoreGames.showWebView);
        Scenes.Key(KeyCode.Escape);
        Assert.False(BribeviaMoreGames.showWebView);
        Assert.False(view.showExitView);
        Scenes.Key(KeyCode.Escape);
        Assert.True(view.showExitView);
        Assert.Equal(1, Count("com.bribevia.moregames.webViewClass.showWebView(https://moregames.example/exit.html"));
        Scenes.Key(KeyCode.Escape);
        Assert.False(view.showExitView);
        Assert.Equal(2, Count("com.bribevia.moregames.webViewClass.hideWebView"));

        // A fourth Escape, then ShowMoreGames; unityhideWebView comes as the Java side would send
        // it, with its one string argument, and must clear both flags.
        Scenes.Key(KeyCode.Escape);
        view.ShowMoreGames();
        view.gameObject.SendMessage("unityhideWebView", "");
        Assert.False(BribeviaMoreGames.showWebView);
        Assert.False(view.showExitView);
    }

    [Fact]
    public void MenuAndFactsButtonsDoTheirActions()
    {
        Scenes.Launch("menupage");
        Scenes.Wait(1);
        TapOn("achive");
        TapOn("leader");
        Assert.Equal(1, Count("PlayGameServices.showAchievements"));
        Assert.Equal(1, Count("PlayGameServices.showLeaderboard YOUR_LEADERBOARD_ID AllTime"));
        // Tapping adfreebtn1 must print nothing.
        int printed = Lines.Length;
        TapOn("adfreebtn1");
        Assert.Equal(printed, Lines.Length);
        TapOn("play_btn");
        Assert.Equal("chapterselection", Application.loadedLevelName);

        // Level 3 must share the third fact, FACTS_STR[2].
        GameController.currentLevel = 3;
        Scenes.Launch("facts");
        Scenes.Frame();
        TapOn("fbsharefacts");
        Assert.Contains(Lines, l => l.StartsWith("FacebookAndroid.post " + AdIDs.ShareFactURL) && l.Contains(Factspage.FACTS_STR[2]));
        TapOn("factsnext");
        Assert.Equal("upgrade", Application.loadedLevelName);
    }

    string[] FactsShownAt(int level)
    {
        GameController.currentLevel = level;
        Scenes.Launch("facts");
        Scenes.Frame();
        // In the facts scene only the fact objects carry a GUIText, since the buttons get only
        // textures.
        return GameObject.all.Where(g => g.activeInHierarchy && g.guiText).Select(g => g.name).ToArray();
    }

    [Fact]
    public void FactsPageShowsTheLevelsFactARandomOneLaterAndNoneAtLevelZero()
    {
        // Levels 1 to 11 show their own fact, level 0 none, and a later level one random fact
        // whose number is kept in FACTS_NUMBER.
        Assert.Equal(new[] { "fact4" }, FactsShownAt(4));
        Assert.Equal(new[] { "fact11" }, FactsShownAt(11));
        Assert.Empty(FactsShownAt(0));
        string[] later = FactsShownAt(12);
        Assert.Single(later);
        Assert.Equal("fact" + Factspage.FACTS_NUMBER, later[0]);
        Assert.InRange(Factspage.FACTS_NUMBER, 1, 11);
        // Each of the 11 facts can come up; the chance of missing the last in 200 tries is under 1 in 10^8.
        Assert.Contains("fact11", Enumerable.Range(0, 200).Select(_ => FactsShownAt(12)[0]));
    }
}
