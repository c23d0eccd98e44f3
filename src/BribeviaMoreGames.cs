/*
 * Opens a more-games web page through an Android Java class and makes the back key close it or
 * open an exit page. Two flags track which view is open: the static showWebView and the instance
 * field showExitView. ShowMoreGames sets the first, Update toggles both, and unityhideWebView
 * clears both.
 */
using UnityEngine;

public class BribeviaMoreGames : MonoBehaviour
{
    AndroidJavaObject activityContext = null;
    [HideInInspector]
    public static bool showWebView = false;
    [HideInInspector]
    public bool showExitView = false;

    AndroidJavaObject toastExample = null;

    void Start()
    {
    }

    public void AndroidCallNonStatic()
    {
        // Reads the class's static mContext object and calls setupViewStatic on it; the using
        // blocks release the Java references afterwards.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
        {
            using (AndroidJavaObject myObject = jc.GetStatic<AndroidJavaObject>("mContext"))
            {          
                myObject.Call("setupViewStatic");
            }
        }
    }

    public void AndroidCallStatic()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
        {
			jc.CallStatic("showWebView", "https://moregames.example/index.html", AdIDs.GamePackageName);
        }
    }

    public void ShowMoreGames()
    {
        showWebView = true;
        AndroidCallStatic();
    }

    /// <summary>
    /// Clearing both flags means the next Escape press opens the exit page instead of hiding a
    /// view.
    /// </summary>
    void unityhideWebView (string str)
    {
        print("---unityhidewebview---");
        showWebView = false;
        showExitView = false;
    }

    void Update()
    {
        // Escape works in priority order: close the more-games view, else close the exit view,
        // else open the exit page. From gameplay, two presses show the exit page and then hide it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            print("---pluginTest backSPace pressed");
            using (AndroidJavaClass jcc = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
            {
                if (showWebView)
                {
                    //Just one view open and close it
                    jcc.CallStatic("hideWebView");
                    showWebView = false;
                }
                else if (showExitView)
                {
                    jcc.CallStatic("hideWebView");
                    showExitView = false;
                }
                else
                {
                    jcc.CallStatic("showWebView", "https://moregames.example/exit.html", AdIDs.GamePackageName);
                    showExitView = true;
                }
            }
        }
    }

}
