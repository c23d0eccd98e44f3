/*
 * Keeps one object alive across scenes that signs in to Play Games, starts the Facebook and
 * Twitter plugins, loads ad settings from XML and requests an AdMob interstitial at startup. Game
 * screens then call ShowAd with their state, and a 60-second coroutine cooldown limits how often
 * an ad can show.
 */
using Prime31;
using System;
using System.Collections;
using UnityEngine;



public class BribeviaAdsManager : BribeviaReadXML
{
    /// <summary>
    /// Finds the scene's instance on first use and caches it; it stays null until such an object
    /// exists in a loaded scene.
    /// </summary>
    public static BribeviaAdsManager Instance
    {
        get
        {
            if (_instance == null)
            {               
                _instance = FindObjectOfType<BribeviaAdsManager>();
            }
            return _instance;
        }
    }
    
    private static BribeviaAdsManager _instance;
    
    public static bool IsAdmobReadyToDisplay = false;
    
    void Awake()
    {
        // Keeping the object across scene loads lets the cached Instance stay valid after every
        // level change.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        BribeviaDebug.Log("Authenticating play game services");
        Prime31.PlayGameServices.authenticate();

        Prime31.FacebookAndroid.init(true);

        Prime31.TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin");
        
        StartCoroutine(LoadXMLData());
        RequestAds();
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
    }
  
    public void ShowAd(GameState currentState)
    {
        // A stored NoAds value of "true" turns off all ads and is checked before the cooldown.
        if (PlayerPrefs.GetString(gameEnum.NoAds, "false") == "true")
        {
            return;
        }

        if (!CanShowAd)
            return;

        // Interstitial Ad
        if(AdmobXmlData.Contains(((int)currentState).ToString()))
        {
            // States whose number appears in the XML ad data get an interstitial; for example,
            // state value 3 is matched as the text "3". The cooldown starts first, so a second
            // call in the same frame is blocked.
            StartCoroutine(NextAdDelay(60));
            AdMobAndroid.displayInterstital();
            
        }
        // MenuAd
        else if (currentState == GameState.MENU && IsMenuAdOn)
        {
            // Clearing IsMenuAdOn makes this branch run once until the flag is set again, and it
            // still starts the cooldown.
            StartCoroutine(NextAdDelay(60));
            IsMenuAdOn = false;
        }
    }

    public void ShowMoreGames()
    {
        GetComponent<BribeviaMoreGames>().ShowMoreGames();
    }

    // factNumber counts from 1, as Factspage.FACTS_NUMBER does.
    public void FBShare(string factNumber)
    {
        // The one-based number is turned into an array index, so "3" selects FACTS_STR[2]; a
        // non-numeric string makes int.Parse throw.
        FacebookAndroid.post(AdIDs.ShareFactURL, AdIDs.GameName, AdIDs.GameCaption, Factspage.FACTS_STR[int.Parse(factNumber) - 1], AdIDs.IconURL);
    }

    public void PostOnFacebook()
    {
        FacebookAndroid.post(AdIDs.MarketLink, AdIDs.GameName, AdIDs.GameCaption, AdIDs.Description, AdIDs.IconURL);
    }

    public void ShowAchievements()
    {
        // When the player is signed out, this only starts sign-in, and they must tap again to see
        // achievements.
        if (!PlayGameServices.isSignedIn())
            PlayGameServices.authenticate();
        else
            PlayGameServices.showAchievements();
    }

    public void ShowLeaderBoard(string id, GPGLeaderboardTimeScope scope)
    {
        if (!PlayGameServices.isSignedIn())
            PlayGameServices.authenticate();
        else
            PlayGameServices.showLeaderboard(id, scope);
    }

    /// <summary>
    /// Clears CanShowAd, waits waitTime seconds of scaled game time, then sets it again; a value of
    /// 60 blocks ShowAd for one minute.
    /// </summary>
    IEnumerator NextAdDelay(float waitTime)
    {
        CanShowAd = false;
        yield return new WaitForSeconds(waitTime);
        CanShowAd = true;
    }
    

    void RequestAds()
    {
        // Requesting Fullscreen Ad
        AdMobAndroid.requestInterstital(AdIDs.ADMOB_UNITID);
    }


    void authenticationSucceededEvent(string param)
    {
        Debug.Log(" Successfully authenticated");
    }

}
