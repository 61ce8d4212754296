using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One square of the loading animation: LoadingAnimation sets its hue and scales it in and out.
/// </summary>
[RequireComponent(typeof(Image))]
public class LoadingAnimationElement : MonoBehaviour
{
    public void ChangeColor(float hue)
    {
        GetComponent<Image>().color = Color.HSVToRGB(hue, 0.7f, 1f);
    }

    public void Resize(int from, int to, float speed)
    {
        StartCoroutine(Animate(from, to, speed));
    }

    private IEnumerator Animate(int from, int to, float speed)
    {
        float t = 0f;

        while (t < 1f)
        {
            t += Time.deltaTime * speed;
            transform.localScale = Vector3.one * Mathf.Lerp(from, to, t);
            yield return null;
        }
    }
}
