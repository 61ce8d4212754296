/// <summary>
/// The ArcadeSelect scene.
/// </summary>
public static class ArcadeSelectScene
{
    public static void Build()
    {
        SceneKit.Navigator();
    }
}
