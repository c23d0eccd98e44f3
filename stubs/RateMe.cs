// Stand-in for RateMe, the native rating dialog: prints the prompt that it would show.
using UnityEngine;

public class RateMe
{
    public static void askToRate(string appId, string title, string message, string rateButton, string cancelButton, object callback)
    {
        Debug.Log("RateMe.askToRate " + appId + ": " + title + " " + message + " [" + rateButton + "] [" + cancelButton + "]");
    }
}
