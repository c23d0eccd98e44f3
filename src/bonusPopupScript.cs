/*
 * Fades a bonus popup and a black backdrop in over the screen. On the first tap, while
 * BribeviaMoreGames.showWebView is false, it fades both out and unpauses the game, resetting
 * GameController's timer and start time. runonce stops later taps from doing this again.
 */
using UnityEngine;
using System.Collections;

public class bonusPopupScript : MonoBehaviour {
	private int counter;
	GUITexture blackbg;
	GUITexture popuptexture_bg;

    bool runonce;

	// Use this for initialization
	void Start () {
		popuptexture_bg = transform.FindChild("bonus_popup").guiTexture;
        // The popup spans 80% of the width and 90% of the height at viewport (0.1, 0.05), which
        // leaves 10% margins left and right and 5% top and bottom; its z of 10 draws it above the
        // backdrop at 1.
        popuptexture_bg.pixelInset = new Rect(0, 0, Screen.width * 0.8f, Screen.height * 0.9f);
		popuptexture_bg.transform.position = new Vector3(0.1f,0.05f,10);
		
		blackbg = GameObject.Find("lc_bg_black").guiTexture;
		blackbg.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		blackbg.transform.position = new Vector3(0, 0, 1);

        iTween.FadeTo(popuptexture_bg.gameObject, iTween.Hash("alpha", 0.6f, "time",1, "delay", 0.1f));
        iTween.FadeTo(blackbg.gameObject, iTween.Hash("alpha", 0.5f, "time",1, "delay", 0.1f));
	}
	
	// Update is called once per frame
	void Update () {
        if (!runonce && Input.GetMouseButtonDown(0) && !BribeviaMoreGames.showWebView)
        {
            iTween.FadeTo(popuptexture_bg.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.1f));
            iTween.FadeTo(blackbg.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0.1f));

            GameController.gamePaused = false;
            GameController.timer = 0;
            // startTime is the current whole second of Time.time, so the game clock restarts from
            // the moment of the tap.
            GameController.startTime = (int)Time.time;
            runonce = true;
        }
	}

    IEnumerator startGame()
    {
        yield return new WaitForSeconds(5);

        GameController.gamePaused = false;
        GameController.timer = 0;
        GameController.startTime = (int)Time.time;
    }
}
