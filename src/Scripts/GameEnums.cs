/// <summary>
/// Enumerations of story steps and of the play or pause state.
/// </summary>
public enum HistoryState
{
    Born,
    Sign,
    Newspaper,
    Radio,
    AntiRad
}

public enum GameState
{
    Play,
    Pause
}

public enum GameMode
{
}
