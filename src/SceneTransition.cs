using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades the screen to black and then loads a scene. The fade runs on unscaled time, so it also
/// works from the pause panel while Time.timeScale is 0.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    [SerializeField]
    private Image fadeImage;

    [SerializeField]
    private float fadeSpeed = 3f;

    public event Action SceneLoadCompleted;

    public void FadeOut(int buildIndex)
    {
        StartCoroutine(Fade(() => SceneManager.LoadScene(buildIndex)));
    }

    public void FadeOut(string scenePath)
    {
        StartCoroutine(Fade(() => SceneManager.LoadScene(scenePath)));
    }

    private IEnumerator Fade(Action loadScene)
    {
        fadeImage.gameObject.SetActive(true);
        float t = 0f;

        while (t < 1f)
        {
            t += Time.unscaledDeltaTime * fadeSpeed;
            fadeImage.color = new Color(0, 0, 0, Mathf.Clamp01(t));
            yield return null;
        }

        loadScene();
        OnSceneLoadCompleted();
    }

    private void OnSceneLoadCompleted()
    {
        var handler = SceneLoadCompleted;
        if (handler != null) handler();
    }
}
