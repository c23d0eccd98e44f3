/*
 * Forwards a message to Debug.Log, which prints it as one line.
 */
using UnityEngine;

public class BribeviaDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
