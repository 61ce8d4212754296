/*
 * Animates an audio settings switch by sliding two rects between x 0 and 100, swapping the on and
 * off images and blending the image colour. On start it flips the switch instantly when the stored
 * setting is off, using sibling index 0 for music and 1 for sound. Each button click plays the
 * Toggle sound and flips the switch with animation. It does not change the stored setting itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AudioToggleAnimation : MonoBehaviour
{
    [SerializeField]
    private RectTransform fullRect;
    [SerializeField]
    private RectTransform emptyRect;
    [SerializeField]
    private GameObject onImage;
    [SerializeField]
    private GameObject offImage;
    [SerializeField]
    private Image image;

    private readonly Color32 onColor = new Color32(255, 193, 7, 255);
    private readonly Color32 offColor = new Color32(139, 195, 74, 255);
    private const int xOffPosition = 0;
    private const int xOnPosition = 100;
    private const int animationSpeed = 4;
    /// <summary>
    /// At 10000, one frame of about 0.016 s pushes t to about 160, so the loop runs once and the
    /// switch jumps.
    /// </summary>
    private const int toggleSpeed = 10000;

    private void Start()
    {
        AudioController ac = AudioController.Instance;
        int siblingIndex = transform.GetSiblingIndex();

        if (!ac.IsMusicOn && siblingIndex == 0)
            StartCoroutine(Toggle(toggleSpeed));

        if (!ac.IsSoundOn && siblingIndex == 1)
            StartCoroutine(Toggle(toggleSpeed));

        GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            AudioController.Instance.PlaySound("Toggle");
            StartCoroutine(Toggle(animationSpeed));
        });
    }

    private IEnumerator Toggle(int speed)
    {
        var t = 0f;
        // The current side is read from the rect position, not from the stored setting.
        bool isOff = fullRect.anchoredPosition.x < 5f;
        int currentPosition = isOff ? xOffPosition : xOnPosition;
        int targetPosition = isOff ? xOnPosition : xOffPosition;
        Color32 targetColor = isOff ? offColor : onColor;
        Color currentColor = image.color;

        while (t <= 1f)
        {
            t += Time.unscaledDeltaTime * speed;
            var lerp = Mathf.Lerp(currentPosition, targetPosition, MyFunction.SLerp(t));
            var oLerp = Mathf.Lerp(targetPosition, currentPosition, MyFunction.SLerp(t));

            fullRect.anchoredPosition = new Vector2(lerp, 0);
            emptyRect.anchoredPosition = new Vector2(oLerp, 0);
            image.color = Color.Lerp(currentColor, targetColor, MyFunction.SLerp(t));

            yield return null;
        }

        fullRect.anchoredPosition = new Vector2(targetPosition, 0);
        emptyRect.anchoredPosition = new Vector2(currentPosition, 0);
        // Each run flips both images' active states, so they must start in opposite states.
        onImage.SetActive(!onImage.activeSelf);
        offImage.SetActive(!offImage.activeSelf);
        image.color = targetColor;
    }
}
