/*
 * Shows itself only while the previewed item is locked, and fills its price label for that item.
 * On click, a special item is bought through IAPController, whose callback unlocks the item only
 * on success. A flag instead spends coins through CoinController and unlocks at once, or plays the
 * "Wrong" sound when there are too few coins.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown while CustomizationController previews a locked item: a flag is unlocked for 100 coins,
/// a skin is bought in the store at the price PriceSetter shows.
/// </summary>
[RequireComponent(typeof(Button))]
public class UnlockButton : MonoBehaviour
{
    [SerializeField]
    private CustomizationController customizationController;
    [SerializeField]
    private CoinController coinController;
    [SerializeField]
    private PriceSetter priceSetter;

    private const int flagPrice = 100;
    /// <summary>
    /// Indexed by SpecialTextures.
    /// </summary>
    private static readonly string[] productIds =
    {
        IAPController.DiceId, IAPController.RubikId, IAPController.AlphabetId,
        IAPController.MinesweeperId, IAPController.LegoId, IAPController.KeyboardId
    };
    /// <summary>
    /// Kept from the last TextureChanged event so Unlock knows which path to take; before the first
    /// event it is Flags, the enum default.
    /// </summary>
    private ItemType itemType;

    private void Awake()
    {
        customizationController.TextureChanged += OnTextureChanged;
        GetComponent<Button>().onClick.AddListener(Unlock);
    }

    private void OnTextureChanged(ItemState state, ItemType type)
    {
        itemType = type;
        // Set before the early return, so an unlocked item hides the button without touching the
        // price label.
        gameObject.SetActive(state == ItemState.Locked);
        if (state == ItemState.Unlocked)
            return;

        // CurrentMethodArgument indexes productIds here and in Unlock, so for a special item it
        // must lie in 0 to 5 or the lookup throws.
        if (type == ItemType.Special)
            priceSetter.SetPrice(productIds[customizationController.CurrentMethodArgument]);
        else
            priceSetter.GetComponent<Text>().text = flagPrice.ToString();
    }

    private void Unlock()
    {
        if (itemType == ItemType.Special)
        {
            IAPController.Instance.BuyProductID(productIds[customizationController.CurrentMethodArgument], success =>
            {
                if (success)
                    customizationController.UnlockItem();
            });
        }
        else if (CoinController.CoinCount >= flagPrice)
        {
            // The check above uses >=, so exactly 100 coins still buys a flag and leaves the count
            // at 0.
            coinController.AddCoins(-flagPrice);
            customizationController.UnlockItem();
        }
        else
        {
            AudioController.Instance.PlaySound("Wrong");
        }
    }
}
