using System.Collections.Generic;
using Prime31;

public class GSConfig
{
    // Level cleared -> achievement it earns (placeholder ids, to be set like AdIDs' ids).
    static Dictionary<int, string> achievements = new Dictionary<int, string> {
        { 1, "YOUR_ACHIEVEMENT_ID_LEVEL_1" },
        { 5, "YOUR_ACHIEVEMENT_ID_LEVEL_5" },
        { 10, "YOUR_ACHIEVEMENT_ID_LEVEL_10" },
        { 20, "YOUR_ACHIEVEMENT_ID_LEVEL_20" }
    };

    // Unlocks every achievement that the level cleared now earns.
    public static void checkAchievments()
    {
        foreach (KeyValuePair<int, string> achievement in achievements)
            if (GameController.currentLevel >= achievement.Key)
                PlayGameServices.unlockAchievement(achievement.Value);
    }
}
