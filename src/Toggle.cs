/// <summary>
/// A two-state switch value, Off or On.
/// </summary>
public enum Toggle
{
    Off,
    On
}
