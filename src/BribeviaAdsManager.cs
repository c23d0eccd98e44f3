using Prime31;
using System;
using System.Collections;
using UnityEngine;



public class BribeviaAdsManager : BribeviaReadXML
{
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
        if (PlayerPrefs.GetString("NoAds", "false") == "true")
        {
            return;
        }

        if (!CanShowAd)
            return;

        StartCoroutine(NextAdDelay(60));

        // Interstitial Ad
        if(AdmobXmlData.Contains(((int)currentState).ToString()))
        {
            AdMobAndroid.displayInterstital();
            
        }
        // MenuAd
        else if (currentState == GameState.MENU && IsMenuAdOn)
        {
            IsMenuAdOn = false;
        }
    }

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
