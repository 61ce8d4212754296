/*
 * Hides a social reward button for good after one click by setting its own bit, index, in an
 * integer that all such buttons share in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMoreCoinsButton : MonoBehaviour
{
    [SerializeField]
    private int index;
    private const string isActiveKey = "SocialButton";

    private int bitField;

    private void Start()
    {
        bitField = PlayerPrefs.GetInt(isActiveKey, 0);
        if (DataHelper.IsBitSet(bitField, index))
        {
            Disable();
            return;
        }
        GetComponentInChildren<Button>().onClick.AddListener(Disable);
    }

    private void Disable()
    {
        GetComponent<ButtonToggle>().Disable();
        // Rereads the stored value, so bits set by other buttons since Start are kept.
        PlayerPrefs.SetInt(isActiveKey, DataHelper.SetBit(PlayerPrefs.GetInt(isActiveKey, 0), index, true));
    }
}
