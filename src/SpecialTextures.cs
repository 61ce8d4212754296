/// <summary>
/// The skins sold in the store, one per product id of IAPController. The values index the saved
/// "OwnedSpecial" list, so they must not be reordered.
/// </summary>
public enum SpecialTextures
{
    Dice,
    Rubik,
    Alphabet,
    Minesweeper,
    Lego,
    Keyboard
}
