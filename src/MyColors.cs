/// <summary>
/// The plain cube colours, in the order of the colour buttons; MaterialPool.GetColor gives each its
/// value. Turquoise (17) is the colour of a new player's cube.
/// </summary>
public enum MyColors
{
    Yellow,
    Orange,
    Green,
    Red,
    DeepBlue,
    White,
    Black,
    LightOrange,
    Pink,
    Purple,
    Magenta,
    Brown,
    Grey,
    LightGreen,
    DarkGreen,
    LightBlue,
    Blue,
    Turquoise
}
