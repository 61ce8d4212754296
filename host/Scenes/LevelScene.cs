/// <summary>
/// The classic levels, Level1 to Level16.
/// </summary>
public static class LevelScene
{
    public static void Build(int level)
    {
        SceneKit.Navigator();
    }
}
