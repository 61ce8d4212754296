using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The build list: the build index is the order here (MainNavigator.NextLevel counts on the levels
/// being consecutive; DataHelper reads the level number and "Arcade" from the scene names).
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("_Scenes/Splash", SplashScene.Build);
        for (int i = 1; i <= DataHelper.NumberOfLevels; i++)
        {
            int level = i;
            SceneManager.Register("_Scenes/Levels/Level" + level, () => LevelScene.Build(level));
        }
        SceneManager.Register("_Scenes/UI/MainMenu", MainMenuScene.Build);
        SceneManager.Register("_Scenes/UI/LevelSelect", LevelSelectScene.Build);
        SceneManager.Register("_Scenes/UI/ArcadeSelect", ArcadeSelectScene.Build);
        SceneManager.Register("_Scenes/UI/CustomizationMenu", CustomizationMenuScene.Build);
        SceneManager.Register("_Scenes/UI/LocationSelect", LocationSelectScene.Build);
        foreach (var mode in Enum.GetValues<PlayMode>())
            SceneManager.Register("_Scenes/Arcade/Arcade" + ((int)mode + 1), () => ArcadeScene.Build(mode));
    }
}
