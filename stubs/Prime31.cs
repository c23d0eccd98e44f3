// Stand-ins for the Prime31 plug-ins (Play Games sign-in, AdMob ads, Facebook, Twitter, Google
// billing), services that can't be had here. Each call prints one line; answers and events come on
// a later frame. Billing answers unpaid: a purchase fails and an inventory query finds no purchases;
// only a test's own call of a GoogleIABManager event delivers a purchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public enum GPGLeaderboardTimeScope { AllTime }

    public static class GPGManager
    {
        public static Action<string> authenticationSucceededEvent;
    }

    public static class PlayGameServices
    {
        internal static bool signedIn;

        public static void authenticate()
        {
            Debug.Log("PlayGameServices.authenticate");
            // Sign-in here always succeeds, half a second later, passing "player" to the event;
            // there is no dialog and no failure path, which the real plug-in has.
            Host.Later(() =>
            {
                signedIn = true;
                GPGManager.authenticationSucceededEvent?.Invoke("player");
            });
        }

        public static bool isSignedIn() { return signedIn; }
        public static void showAchievements() { Debug.Log("PlayGameServices.showAchievements"); }
        public static void showLeaderboard(string id, GPGLeaderboardTimeScope scope) { Debug.Log("PlayGameServices.showLeaderboard " + id + " " + scope); }
        public static void submitScore(string id, long score) { Debug.Log("PlayGameServices.submitScore " + id + " " + score); }
        public static void unlockAchievement(string id) { Debug.Log("PlayGameServices.unlockAchievement " + id); }
    }

    public static class AdMobAndroid
    {
        /// <summary>
        /// Only prints: no received or failed event follows, so nothing learns whether an ad is
        /// ready.
        /// </summary>
        public static void requestInterstital(string unitId) { Debug.Log("AdMobAndroid.requestInterstital " + unitId); }
        public static void displayInterstital() { Debug.Log("AdMobAndroid.displayInterstital"); }
    }

    public static class FacebookAndroid
    {
        public static void init(bool printDebug) { Debug.Log("FacebookAndroid.init"); }

        public static void post(string link, string name, string caption, string description, string picture)
        {
            Debug.Log("FacebookAndroid.post " + link + " | " + name + " | " + caption + " | " + description + " | " + picture);
        }
    }

    public static class TwitterAndroid
    {
        public static void init(string consumerKey, string consumerSecret, string callbackScheme) { Debug.Log("TwitterAndroid.init"); }
    }

    public class GooglePurchase { public string productId; }
    public class GoogleSkuInfo { }

    public static class GoogleIABManager
    {
        public static Action<GooglePurchase> purchaseSucceededEvent;
        public static Action<string> purchaseFailedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey) { Debug.Log("GoogleIAB.init"); }

        public static void queryInventory(string[] skus)
        {
            Debug.Log("GoogleIAB.queryInventory " + string.Join(", ", skus));
            Host.Later(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>()));
        }

        public static void purchaseProduct(string sku, string payload)
        {
            Debug.Log("GoogleIAB.purchaseProduct " + sku + " (billing here answers unpaid)");
            Host.Later(() => GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid: " + sku));
        }
    }

    public static class Utils
    {
        public static void logObject(object obj) { Debug.Log("[" + string.Join(", ", ((IEnumerable)obj).Cast<object>()) + "]"); }
    }
}
