/// <summary>
/// Kind of customization item: Flags cost coins, Special items are bought in-app.
/// </summary>
public enum ItemType
{
    Flags,
    Special
}
