/// <summary>
/// The arcade modes. Their order gives the arcade scene names: Casual loads "Arcade1".
/// </summary>
public enum PlayMode
{
    Casual,
    Double,
    Rotate,
    Switch
}
