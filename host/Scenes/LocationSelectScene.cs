/// <summary>
/// The LocationSelect scene.
/// </summary>
public static class LocationSelectScene
{
    public static void Build()
    {
        SceneKit.Navigator();
    }
}
