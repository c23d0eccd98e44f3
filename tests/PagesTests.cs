/*
 * Drives the store, level-complete, bonus, rope-jar and beep scenes through Scenes, then checks
 * PlayerPrefs, GameController statics, the objects found and the printed call lines. Count matches
 * line prefixes, so it counts every matching call printed since the test began. Frame advances a
 * single frame, and Wait lets time-delayed behaviour run before the next check.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class PagesTests : GameTest
{
    [Fact]
    public void StoreHidesOwnedItemsAsksBillingOnceUntilItAnswersAndGoesHome()
    {
        Scenes.Launch("store");
        // Ownership is set after launch but before the first Frame, so that frame is the one that
        // hides the owned buttons.
        PlayerPrefs.SetString(gameEnum.NoAds, "true");
        PlayerPrefs.SetInt("archerylocks", 12);
        Scenes.Frame();
        Assert.Null(GameObject.Find("buyNoAds"));
        Assert.Null(GameObject.Find("buyAllBows"));
        TapOn("buyAllBowsLevels");
        // The second tap comes before billing has answered, so only one purchase request is
        // printed.
        TapOn("buyAllBowsLevels");
        Assert.Equal(1, Count("GoogleIAB.purchaseProduct com.calvivia.archery3d.unlockallbowsandlevels"));
        // Once a second has passed, the same tap sends a new request, bringing the count to two.
        Scenes.Wait(1);
        TapOn("buyAllBowsLevels");
        Assert.Equal(2, Count("GoogleIAB.purchaseProduct com.calvivia.archery3d.unlockallbowsandlevels"));
        TapOn("homebtn");
        Assert.Equal("menupage", Application.loadedLevelName);
    }

    [Fact]
    public void UnpaidAnswerQueriesTheInventoryAgainAndADeliveredPurchaseUnlocksAndHidesItsButton()
    {
        Scenes.Launch("store");
        Scenes.Frame();
        TapOn("buyNoAds");
        Scenes.Wait(1);
        // With no purchase delivered, NoAds stays unset and the inventory is queried a second
        // time.
        Assert.Equal(2, Count("GoogleIAB.queryInventory"));
        Assert.Equal("", PlayerPrefs.GetString(gameEnum.NoAds));
        // Delivering the all-bows product sets bow6buy and removes only that product's button;
        // buyNoAds stays.
        GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "com.calvivia.archery3d.unlockallbows" });
        Assert.Equal(1, PlayerPrefs.GetInt("bow6buy"));
        Assert.Null(GameObject.Find("buyAllBows"));
        Assert.NotNull(GameObject.Find("buyNoAds"));
    }

    /// <summary>
    /// Bonus 20 and timer 125 give the values asserted below: score 100 plus 20 is 120, and 125
    /// seconds shows as 02:05.
    /// </summary>
    static void CompleteLevel(int level, int score)
    {
        GameController.currentLevel = level;
        GameController.score = score;
        GameController.bonusscore = 20;
        GameController.timer = 125;
        levelcompleteScript.me.showPage();
    }

    [Fact]
    public void LevelCompletePageSavesShowsAndRunsItsButtonsOnceInView()
    {
        Scenes.Launch("levelcomplete");
        Scenes.Wait(1);
        GameController.totalscore = GameController.moneyavailable = 0;
        CompleteLevel(3, 100);
        Assert.Equal(120, PlayerPrefs.GetInt("archeryscore"));
        Assert.Equal(100, PlayerPrefs.GetInt("archerymoney"));
        // Finishing level 3 stores 4 unlocks, one past the completed level.
        Assert.Equal(4, PlayerPrefs.GetInt("archerylocks"));
        Assert.Equal("02:05", GameObject.Find("timeplayer_text").guiText.text);
        Assert.Equal("120", GameObject.Find("totalscore_text").guiText.text);
        Assert.Equal(1, Count("PlayGameServices.unlockAchievement"));
        Assert.Equal(1, Count("RateMe.askToRate " + AdIDs.GamePackageName));

        Scenes.Tap(400, 120); // where the next button ends up
        // The tap lands before the button is in place, so no scene loads.
        Assert.Equal("levelcomplete", Application.loadedLevelName);
        Scenes.Wait(3);
        Assert.Contains("PlayGameServices.submitScore YOUR_LEADERBOARD_ID 120", Lines);
        Assert.Equal(1, Count("AdMobAndroid.displayInterstital"));
        TapOn("moregames_btn");
        Scenes.Tap(400, 120);
        // With the more-games view open, the same spot still does nothing; only after Escape and
        // the two other buttons does it load upgrade, with leveltoload 3 + 1 = 4.
        Assert.Equal("levelcomplete", Application.loadedLevelName);
        Scenes.Key(KeyCode.Escape);
        TapOn("fbinvite");
        TapOn("achive");
        Assert.Equal(1, Count("FacebookAndroid.post " + AdIDs.MarketLink));
        Assert.Equal(1, Count("PlayGameServices.showAchievements"));
        Scenes.Tap(400, 120);
        Assert.Equal("upgrade", Application.loadedLevelName);
        Assert.Equal(4, GameController.leveltoload);
    }

    [Fact]
    public void ShowPageAddsTheScoreOncePerPageAndNeverLowersTheUnlockCount()
    {
        Scenes.Launch("levelcomplete");
        Scenes.Frame();
        GameController.totalscore = GameController.moneyavailable = 0;
        CompleteLevel(4, 50);
        Assert.Equal(0, PlayerPrefs.GetInt("archerylocks"));
        CompleteLevel(5, 50);
        Assert.Equal(5, PlayerPrefs.GetInt("archerylocks"));
        // Two pages were shown but the score is 70, one 50 + 20, because it is added once per
        // page.
        Assert.Equal(70, PlayerPrefs.GetInt("archeryscore"));
        PlayerPrefs.SetInt("archerylocks", 9);
        CompleteLevel(3, 50);
        // Completing level 3 leaves the higher stored count of 9 unchanged.
        Assert.Equal(9, PlayerPrefs.GetInt("archerylocks"));
    }

    [Fact]
    public void BonusPopupTapFadesItOutAndStartsTheLevelOnce()
    {
        Scenes.Launch("bonus");
        GameController.gamePaused = true;
        GameController.timer = 30;
        Scenes.Wait(2.5f);
        GUITexture popup = GameObject.Find("bonus_popup").guiTexture;
        // After 2.5 seconds the popup has faded in to alpha 0.6, compared to three decimals.
        Assert.Equal(0.6f, popup.color.a, 3);
        Scenes.Tap(10, 10);
        Scenes.Wait(1);
        Assert.Equal(0f, popup.color.a);
        Assert.Equal(0f, GameObject.Find("lc_bg_black").guiTexture.color.a);
        Assert.False(GameController.gamePaused);
        Assert.Equal(0, GameController.timer);
        Assert.Equal(2, GameController.startTime);
        // Once the popup is gone, another tap does not unpause the game.
        GameController.gamePaused = true;
        Scenes.Tap(10, 10);
        Assert.True(GameController.gamePaused);
    }

    [Fact]
    public void RopeJarSwingsBetweenMinusAndPlusEightyForEver()
    {
        Scenes.Launch("ropejar");
        Transform jar = GameObject.Find("ropejar").transform;
        List<float> angles = new List<float>();
        // 140 frames cover several swings: the angles must reach exactly -80 and 80, and at least
        // five tweens must print their completion line.
        for (int i = 0; i < 140; i++)
        {
            Scenes.Frame();
            angles.Add(jar.eulerAngles.x);
        }
        Assert.Equal(-80, angles.Min());
        Assert.Equal(80, angles.Max());
        Assert.True(Count("tween COmpleted") >= 5);
    }

    [Fact]
    public void BeepPlaysOnceUntilTheLevelPageStopsIt()
    {
        Scenes.Launch("levelcomplete");
        Scenes.Frame();
        beepcontrol.obj.startBeepSound();
        beepcontrol.obj.startBeepSound();
        // Two starts print only one Play; the level page's Stop lets the next start play again.
        Assert.Equal(1, Count("AudioSource.Play beep"));
        CompleteLevel(1, 10);
        Assert.Equal(1, Count("AudioSource.Stop"));
        beepcontrol.obj.startBeepSound();
        Assert.Equal(2, Count("AudioSource.Play beep"));
    }
}
