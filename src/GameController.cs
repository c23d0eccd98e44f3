using UnityEngine;

public class GameController : MonoBehaviour {

    // The game's progress; the play that sets most of it is not in this project.
    public static int currentLevel;
    public static bool gamePaused;
    public static int timer;
    public static int startTime;
    public static int score;
    public static int bonusscore;
    public static int totalscore;
    public static int moneyavailable;
    public static int leveltoload;
}
