/*
 * Handles taps on scene objects by their GameObject name. A tap either loads another scene
 * asynchronously or passes the request to the persistent ads manager for more games, sharing,
 * achievements or leaderboards.
 */
using UnityEngine;


public class onbtnclick : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {



    }
    
    /// <summary>
    /// OnMouseDown fires only for objects with a collider, and names not listed here fall through
    /// with no effect.
    /// </summary>
    void OnMouseDown()
    {
        if (gameObject.name == "moregames_btn")
        {
            BribeviaAdsManager.Instance.ShowMoreGames();
        }
        else
        {
            switch (gameObject.name)
            {
        
                case "adfreebtn1":
                    break;
                case "promocodebtn":
                    break;
                
                case "factsnext":
                    Application.LoadLevelAsync("upgrade");
                    break;

                case "fbsharefacts":
                    // Shares the fact number the facts scene last stored, so it relies on that
                    // scene's Start having run.
                    BribeviaAdsManager.Instance.FBShare(Factspage.FACTS_NUMBER.ToString());
                    break;

                case "Whatsappfacts":
                    break;

                case "upgrade":
                    Application.LoadLevelAsync("upgrade");
                    break;

                case "play_btn":
                    Application.LoadLevelAsync("chapterselection");
                    break;

                case "achive":
                    BribeviaAdsManager.Instance.ShowAchievements();
                    break;

                case "settings_btn":
                    Application.LoadLevelAsync("setting");
                    break;

                case "store_btn":
                    Application.LoadLevelAsync("store");
                    break;

                case "leader":
                    // Shows the all-time scores of the configured leaderboard, or starts sign-in
                    // first when the player is signed out.
                    BribeviaAdsManager.Instance.ShowLeaderBoard(AdIDs.LeaderBoardID, Prime31.GPGLeaderboardTimeScope.AllTime);
                    break;
            }
        }
    }
}
