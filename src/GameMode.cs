/// <summary>
/// Selects between two game modes, Classic and Arcade.
/// </summary>
public enum GameMode
{
    Classic,
    Arcade
}
