/*
 * Scene navigation entry points that play a select sound and ask the attached SceneTransition to
 * fade out and load a scene, either by build index or by a path under _Scenes/UI/. Some routes
 * also subscribe a callback to SceneLoadCompleted that resets the object pool, and in some cases
 * restores normal time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(SceneTransition))]
public class MainNavigator : MonoBehaviour 
{
	private SceneTransition sceneTransition;
	private const string scenePath = "_Scenes/UI/";

	private void Start()
	{
		sceneTransition = GetComponent<SceneTransition>();
	}

	public void RestartLevel()
	{    
		AudioController.Instance.PlaySound("Select");

		sceneTransition.SceneLoadCompleted += OnFadeOut;
		// Reloads the current scene by its build index.
		sceneTransition.FadeOut(SceneManager.GetActiveScene().buildIndex);
	}

	public void GoToLevelSelect()
	{
		AudioController.Instance.PlaySound("Select");

		sceneTransition.SceneLoadCompleted += OnFadeOut;
		sceneTransition.FadeOut(scenePath + "LevelSelect");
	}

	public void GoToArcadeSelect()
	{
		AudioController.Instance.PlaySound("Select");

		sceneTransition.SceneLoadCompleted += OnFadeOut;
		sceneTransition.FadeOut(scenePath + "ArcadeSelect");
	}

	public void NextLevel()
	{
		AudioController.Instance.PlaySound("Select");

		// This route resets the pool but leaves the time scale unchanged.
		sceneTransition.SceneLoadCompleted += () => { ObjectPool.Reset(); };
		sceneTransition.FadeOut(SceneManager.GetActiveScene().buildIndex + 1);
	}
	
	/// <summary>
	/// Unlike the other routes, this one plays no sound and registers no load callback.
	/// </summary>
	public void GoToMainMenu()
	{
		sceneTransition.FadeOut(scenePath + "MainMenu");
	}

	public void GoToCustomizationMenu()
	{
		AudioController.Instance.PlaySound("Select");
		sceneTransition.FadeOut(scenePath + "CustomizationMenu");
	}

	public void GoToLocationSelect()
	{
		AudioController.Instance.PlaySound("Select");
		sceneTransition.FadeOut(scenePath + "LocationSelect");
	}

	private void OnFadeOut()
	{
		// Puts time back to normal speed before the pool is reset.
		Time.timeScale = 1f;
		ObjectPool.Reset();
	}
}
