/// <summary>
/// The CustomizationMenu scene.
/// </summary>
public static class CustomizationMenuScene
{
    public static void Build()
    {
        SceneKit.Navigator();
    }
}
