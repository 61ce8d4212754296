/*
 * Fills the attached Text with a product's localized price followed by its ISO currency code, for
 * example "0.99 USD".
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;

[RequireComponent(typeof(Text))]
public class PriceSetter : MonoBehaviour {

    public void SetPrice(string productId)
    {
        IStoreController controller = IAPController.Instance.StoreController;
        var text = GetComponent<Text>();
        // Does nothing until the store controller exists.
        if (!text || controller == null) return;
        var currency = controller.products.WithID(productId).metadata.isoCurrencyCode;

        text.text = controller.products.WithID(productId).metadata.localizedPrice + " " + currency;
    }
}
