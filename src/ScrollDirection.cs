/// <summary>
/// PageSlideTrigger.ChangePage maps Right (1) to -1 and Left to +1.
/// </summary>
public enum ScrollDirection
{
    Left,
    Right
}
