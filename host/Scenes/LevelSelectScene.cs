/// <summary>
/// The LevelSelect scene.
/// </summary>
public static class LevelSelectScene
{
    public static void Build()
    {
        SceneKit.Navigator();
    }
}
