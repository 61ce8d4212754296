/// <summary>
/// Whether a customization item is locked or unlocked.
/// </summary>
public enum ItemState
{
    Locked,
    Unlocked
}
