public class gameEnum {

    // PlayerPrefs key; "true" once no-ads is bought, and BribeviaAdsManager.ShowAd then shows none.
    public const string NoAds = "NoAds";
}
