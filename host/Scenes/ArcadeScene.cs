/// <summary>
/// The arcade scenes, Arcade1 to Arcade4, one per PlayMode.
/// </summary>
public static class ArcadeScene
{
    public static void Build(PlayMode mode)
    {
        SceneKit.Navigator();
    }
}
