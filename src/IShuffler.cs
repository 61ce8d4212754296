/// <summary>
/// Arranges the obstacles in their lanes
/// </summary>
public interface IShuffler
{
    void Shuffle();
}
