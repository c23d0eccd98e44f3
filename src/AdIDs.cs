using UnityEngine;

/// <summary>
/// Shared settings, read through static fields by the ads, sharing and more-games code.
/// </summary>
public class AdIDs : MonoBehaviour {

    // AD IDs
    public static bool IsPortraitGame = false;
    /// <summary>
    /// Interstitial requests use this unit id, sent once from BribeviaAdsManager.Start.
    /// </summary>
    public static string ADMOB_UNITID = "YOUR_ADMOB_UNIT_ID";

    // Common XML data for all games
    public static string XML_URL = "https://cdn.example/xml/allcomman.xml";
    public static string BACKUP_XML_URL = "http://backup.example/mg/allcomman.xml";
    public static string RESOURCES_XMLFILENAME = "allcomman";
    public static int XML_ID = 25;

    // Miscellaneous
    public static string NextLevel = "menupage"; // Room to go after 'Tap to start' or 'Continue'
    public static float NextLevelLoadTime = 0.5f; // Time To load in Seconds

    //LeaderBoard 
    public static string ClientID = "YOUR_PLAY_GAMES_CLIENT_ID";
    public static string LeaderBoardID = "YOUR_LEADERBOARD_ID";

    // For More Games
    public static string MarketLink =      "http://share.example/archery3d/fb/";
    public static string GameName = "Archery3D";
    public static string GameCaption = "Pick your arrow.";
    public static string IconURL =         "http://backup.example/mg/images/archery3d.jpg";
    /// <summary>
    /// Link posted with every fact share, whichever fact is chosen.
    /// </summary>
    public static string ShareFactURL =    "http://backup.example/mg/archeryfacts/0";
    public static string Description =    "Archery 3D is amazing game of shooting. Test your Archery Skills.";
    /// <summary>
    /// Passed to both the more-games page and the exit page.
    /// </summary>
    public static string GamePackageName = "com.example.archery3d";
    public static string GoogleIABKey = "YOUR_GOOGLE_IAB_PUBLIC_KEY";
}
