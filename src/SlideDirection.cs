/// <summary>
/// Two directions of a slide, Up and Down.
/// </summary>
public enum SlideDirection
{
    Up,
    Down
}
