// The pages of the game; the ads XML lists their numbers.
public enum GameState
{
    MENU,
    LEVELCOMPLETE
}
