/*
 * Drives the level-complete overlay: it lays out GUI textures and texts off-screen, then slides
 * them into view when another script calls showPage. showPage also adds the level's score into the
 * saved totals, raises the saved unlock count, and schedules a leaderboard submit and an ad. After
 * that, Update hit-tests mouse clicks against the buttons to change scene or open the sign-in,
 * achievements and leaderboard screens. The static me and the pageenabled and scoreonce flags are
 * the state the methods share.
 */
using UnityEngine;
using Prime31;

public class levelcompleteScript : MonoBehaviour {
	
	GUITexture background;
	GUITexture blackbg;

	/// <summary>
	/// Set in Start, so reaching showPage through it only works once this object has started.
	/// </summary>
	public static levelcompleteScript me;
	GUITexture next_btn;
	GUITexture fbinvite;

	GUITexture home_btn;
	GUITexture moregames_btn;
	GUITexture store_btn;
	/// <summary>
	/// Stays false until showPage runs, so Update ignores every click while the overlay is hidden.
	/// </summary>
	bool pageenabled=false;
	
	GUIText score_t;
	GUIText bonus_t;
	GUIText total_t;
	GUIText time_t;
	GUIText coins_t;

	/// <summary>
	/// Guards the score and money update in showPage so that calling it twice for one level adds
	/// the score only once.
	/// </summary>
	bool scoreonce=false;
	
	GUITexture achievements,leaderboards;




	// Use this for initialization
	void Start () {
	
		me = this;
		scoreonce = false;

		// Each text gets a viewport x of 0.55 and a negative y that puts it below the screen, and
		// a font of 3% of screen height, rounded up. The y offsets differ so that the texts keep
		// their order after showPage slides them up.
		score_t = GameObject.Find("score_text").guiText;
		score_t.transform.position = new Vector3(0.55f,-1.555f, 3);
		score_t.fontSize = Mathf.CeilToInt(Screen.height*0.03f);

		bonus_t = GameObject.Find("bonusscore_text").guiText;
		bonus_t.transform.position = new Vector3(0.55f,-1.51f, 3);
		bonus_t.fontSize = Mathf.CeilToInt(Screen.height*0.03f);

		total_t = GameObject.Find("totalscore_text").guiText;
		total_t.transform.position = new Vector3(0.55f,-1.46f, 3);
		total_t.fontSize = Mathf.CeilToInt(Screen.height*0.03f);

		time_t = GameObject.Find("timeplayer_text").guiText;
		time_t.transform.position = new Vector3(0.55f,-1.645f, 3);
		time_t.fontSize = Mathf.CeilToInt(Screen.height*0.03f);

		coins_t = GameObject.Find("coinsearned_text").guiText;
		coins_t.transform.position = new Vector3(0.55f,-1.6f, 3);
		coins_t.fontSize = Mathf.CeilToInt(Screen.height*0.03f);



		// Button insets scale with screen width alone, so their proportions hold at any
		// resolution. A z of 2 draws them above the background, which sits at 1.2.
		next_btn = GameObject.Find("nextbtn_texture").guiTexture;
		next_btn.pixelInset = new Rect(0, 0, Screen.width * 0.22f, Screen.width * 0.05f);
		next_btn.transform.position = new Vector3(0.41f, -1.22f, 2);

		fbinvite = GameObject.Find("fbinvite").guiTexture;
		fbinvite.pixelInset = new Rect(0, 0, Screen.width * 0.2f, Screen.width * 0.05f);
		fbinvite.transform.position = new Vector3(0.42f, -1.31f, 2);


		// Unlike the other elements, home_btn is found among this object's own children rather
		// than across the whole scene.
		home_btn = transform.FindChild("home_btn").guiTexture;
		home_btn.pixelInset = new Rect(0, 0, Screen.width*0.085f, Screen.width * 0.085f);
		home_btn.transform.position = new Vector3(0.34f, -1.10f, 2);

		moregames_btn = GameObject.Find("moregames_btn").guiTexture;
		moregames_btn.pixelInset = new Rect(0, 0,  Screen.width * 0.08f, Screen.width * 0.08f);
		moregames_btn.transform.position = new Vector3(0.48f, -1.10f, 2);


		store_btn = GameObject.Find("store_btn").guiTexture;
		store_btn.pixelInset = new Rect(0, 0,  Screen.width * 0.08f, Screen.width * 0.08f);
		store_btn.transform.position = new Vector3(0.62f, -1.10f, 2);
		

		
		
		// The black layer fills the screen at z 1, behind everything else, and showPage fades it
		// in to dim the game.
		blackbg = GameObject.Find ("lc_bg_black").guiTexture;
		blackbg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		blackbg.transform.position = new Vector3(0f, 0f, 1f);
		
		background = GameObject.Find ("lc_main").guiTexture;
		background.pixelInset = new Rect(0, 0, Screen.width*0.7f, Screen.height*0.99f);
		// It starts at y 1.5, above the top edge, and showPage moves it down to 0.03.
		background.transform.position = new Vector3(0.17f, 1.5f, 1.2f);

		achievements = GameObject.Find("achive").guiTexture;
		achievements.pixelInset = new Rect (0, 0, Screen.width*0.06f, Screen.width*0.06f);
		achievements.transform.position = new Vector3(0.63f, -1.33f, 2);
		
		leaderboards = GameObject.Find ("leader").guiTexture;
		leaderboards.pixelInset = new Rect (0, 0, Screen.width*0.06f, Screen.width*0.06f);
		leaderboards.transform.position = new Vector3 (0.36f, -1.19f, 2);


	}
	
	public void showPage(){
		beepcontrol.obj.stopBeepSound ();
		// Pausing first stops gameplay behind the overlay while the tweens run.
		GameController.gamePaused = true;
		
		iTween.FadeTo(blackbg.gameObject, iTween.Hash("alpha",0.5f, "time", 1));
		iTween.MoveTo(background.gameObject, iTween.Hash("y", 0.03f, "time",1));
		// No next button slides in for level 20 or later, so it stays off-screen there.
		if (GameController.currentLevel < 20){
			// The delays rise from 0.5 to 2.1 seconds so that the elements arrive one after
			// another.
			iTween.MoveTo (next_btn.gameObject,  iTween.Hash("y",0.22f, "time", 0.8, "delay", 0.5f, "easeType", "easeOutBack"));
		}
		iTween.MoveTo(fbinvite.gameObject, iTween.Hash("y",0.32f, "time",0.8, "delay",0.8f, "easeType", "easeOutBack"));
		

		iTween.MoveTo(home_btn.gameObject, iTween.Hash("y",0.05f, "time",0.8f, "delay",1f, "easeType", "easeOutBack"));
		iTween.MoveTo(moregames_btn.gameObject, iTween.Hash("y",0.05f, "time",0.8f, "delay",1.2f, "easeType", "easeOutBack"));
		iTween.MoveTo(store_btn.gameObject, iTween.Hash("y",0.05f, "time",0.8f, "delay",1.3f, "easeType", "easeOutBack"));


		iTween.MoveTo (achievements.gameObject, iTween.Hash ("y", 0.33f, "time", 0.8f, "delay", 1.5f, "easeType", "easeOutBack"));
		iTween.MoveTo (leaderboards.gameObject, iTween.Hash ("y", 0.33f, "time", 0.8f, "delay", 1.7f, "easeType", "easeOutBack"));
		
		iTween.MoveTo (time_t.gameObject, iTween.Hash ("y", 0.69f, "time", 0.8f, "delay", 1.7f, "easeType", "easeOutBack"));
		iTween.MoveTo (score_t.gameObject, iTween.Hash ("y", 0.58f, "time", 0.8f, "delay", 1.8f, "easeType", "easeOutBack"));
		iTween.MoveTo (bonus_t.gameObject, iTween.Hash ("y", 0.53f, "time", 0.8f, "delay", 1.9f, "easeType", "easeOutBack"));
		iTween.MoveTo (total_t.gameObject, iTween.Hash ("y", 0.48f, "time", 0.8f, "delay", 2.0f, "easeType", "easeOutBack"));
		iTween.MoveTo (coins_t.gameObject, iTween.Hash ("y", 0.635f, "time", 0.8f, "delay", 2.1f, "easeType", "easeOutBack"));


		pageenabled = true;

		if (!scoreonce){
			
			// The bonus counts toward the saved total score, but only the base score becomes
			// spendable money.
			GameController.totalscore = GameController.totalscore + GameController.score + GameController.bonusscore;
			GameController.moneyavailable = GameController.moneyavailable + GameController.score;

			PlayerPrefs.SetInt("archeryscore", GameController.totalscore);
			PlayerPrefs.SetInt("archerymoney", GameController.moneyavailable);

		

			scoreonce = true;
		}

		// Minutes come from timer/60 and seconds from timer%60, each padded to two digits. With a
		// timer of 125 this shows 02:05.
		time_t.text = string.Format ("{0:00}:{1:00}", GameController.timer/60, GameController.timer%60);
		score_t.text = ""+GameController.score;
		bonus_t.text = ""+GameController.bonusscore;
		total_t.text = ""+GameController.totalscore;
		// The coins text repeats the base score, matching the amount added to money above.
		coins_t.text = ""+GameController.score;


		print ("trace currentlevel:" + GameController.currentLevel);
		// The saved unlock count is only raised, never lowered. With level 5 and a stored 4, it
		// becomes 5, while a stored 7 is left as it is. Levels 4, 8, 12, 16 and 20 have no branch,
		// so finishing them changes nothing here.
		int locks = PlayerPrefs.GetInt ("archerylocks");
		
		if (GameController.currentLevel == 1 && locks <= 2) {
						PlayerPrefs.SetInt ("archerylocks", 2);
				} else if (GameController.currentLevel == 2 && locks <= 3) {
						PlayerPrefs.SetInt ("archerylocks", 3);
				} else if (GameController.currentLevel == 3 && locks <= 4) {
						PlayerPrefs.SetInt ("archerylocks", 4);
			} else if (GameController.currentLevel == 5 && locks <= 5) {
				PlayerPrefs.SetInt ("archerylocks", 5);
			} else if (GameController.currentLevel == 6 && locks <= 6) {
				PlayerPrefs.SetInt ("archerylocks", 6);
			} else if (GameController.currentLevel == 7 && locks <= 7) {
				PlayerPrefs.SetInt ("archerylocks", 7);
			} else if (GameController.currentLevel == 9 && locks <= 8) {
				PlayerPrefs.SetInt ("archerylocks",  8);
			} else if (GameController.currentLevel == 10 && locks <= 9) {
				PlayerPrefs.SetInt ("archerylocks", 9);
			} else if (GameController.currentLevel == 11 && locks <= 10) {
				PlayerPrefs.SetInt ("archerylocks",10);
			} else if (GameController.currentLevel == 13 && locks <= 11) {
				PlayerPrefs.SetInt ("archerylocks",  11);
			} else if (GameController.currentLevel == 14 && locks <= 12) {
				PlayerPrefs.SetInt ("archerylocks",  12);
			} else if (GameController.currentLevel == 15 && locks <= 13) {
				PlayerPrefs.SetInt ("archerylocks", 13);
			} else if (GameController.currentLevel == 17 && locks <= 14) {
				PlayerPrefs.SetInt ("archerylocks",  14);
			} else if (GameController.currentLevel == 18 && locks <= 15) {
				PlayerPrefs.SetInt ("archerylocks", 15);
				} else if (GameController.currentLevel == 19 && locks <= 16) {
				PlayerPrefs.SetInt ("archerylocks", 16);
				}


		

		// The ad is scheduled 2 seconds after the page opens, later than the 0.5-second
		// leaderboard submit.
		Invoke ("delayrunaction", 2f);

		Invoke ("delayAchievements", 0.5f);

		GSConfig.checkAchievments();



		// The rating prompt appears after levels 3, 6 and 9, each time with different wording.
		if (GameController.currentLevel == 3)
						RateMe.askToRate (AdIDs.GamePackageName,
						"Congratulations..! You have cleared 3rd level!",
					"Love Archery 3D ? Rate it Five star to support free updates." ,
										"Rate it", 
						"No Thanks", null
				);

		if (GameController.currentLevel == 6)
			RateMe.askToRate (AdIDs.GamePackageName,
			                  string.Empty,
			                  "Would you like to rate Archery 3D and possibly give some feedback ? By Giving us constructive feedback you help us create the best possible experience for our users.",
			                  "Rate it", 
			                  "No Thanks", null
			                  );

		if (GameController.currentLevel == 9)
			RateMe.askToRate (AdIDs.GamePackageName,
			                  string.Empty,
			                  "Please rate Archery 3D and Play Next Level!",
			                  "Rate it", 
			                  "No Thanks", null
			                  );



	}
	
	void delayAchievements(){
		// Submits the total across all levels, not this level's score.
		PlayGameServices.submitScore(AdIDs.LeaderBoardID,GameController.totalscore);
	}



	void delayrunaction(){
		BribeviaAdsManager.Instance.ShowAd(GameState.LEVELCOMPLETE);
	}

	
	void Update () {

		// Clicks are ignored while the more-games web view is open. Each button is checked on its
		// own, so overlapping rectangles could fire more than one action.
		if (pageenabled &&Input.GetMouseButtonDown(0) && !BribeviaMoreGames.showWebView){
			
			if (next_btn.GetScreenRect().Contains(Input.mousePosition)){
				Application.LoadLevel("upgrade");
				// The next level number is stored for the upgrade scene to read.
				GameController.leveltoload = GameController.currentLevel + 1;
			} 
			if (home_btn.GetScreenRect().Contains(Input.mousePosition)){
				Application.LoadLevel("menupage");
			} 
			
			if (store_btn.GetScreenRect().Contains(Input.mousePosition)){
				// Unlike the other scene changes, the store loads asynchronously.
				Application.LoadLevelAsync("store");
			} 
			
			if (fbinvite.GetScreenRect().Contains(Input.mousePosition)){
				BribeviaAdsManager.Instance.PostOnFacebook();
			} 
		
			

			if (achievements.GetScreenRect().Contains(Input.mousePosition)){
				// If the player is not signed in, a click only starts sign-in, so a second click
				// is needed to open the achievements.
				if (!PlayGameServices.isSignedIn()) {
					PlayGameServices.authenticate();
				} else {
					PlayGameServices.showAchievements ();
				}
				
			}


			if (leaderboards.GetScreenRect().Contains(Input.mousePosition)){
				if (!PlayGameServices.isSignedIn()) {
					PlayGameServices.authenticate();
				} else {
					// The leaderboard opens on its all-time scope, using the same ID that
					// delayAchievements submits to.
					PlayGameServices.showLeaderboard (AdIDs.LeaderBoardID, GPGLeaderboardTimeScope.AllTime);
				}
				
			}

		}
		
	}


}
