using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes copies of one base material, tinted with a colour or carrying a texture loaded by name,
/// and keeps each copy so a colour or texture is made once per pool.
/// </summary>
public class MaterialPool
{
    private const string flagsPath = "Textures/Flags/";
    private const string skinsPath = "Textures/Skins/";

    /// <summary>
    /// Indexed by MyColors, so it follows the enum's order.
    /// </summary>
    private static readonly Color[] colors =
    {
        new Color32(255, 221, 0, 255),
        new Color32(255, 136, 0, 255),
        new Color32(0, 158, 73, 255),
        new Color32(220, 20, 40, 255),
        new Color32(0, 56, 168, 255),
        new Color32(255, 255, 255, 255),
        new Color32(20, 20, 20, 255),
        new Color32(255, 196, 40, 255),
        new Color32(255, 120, 180, 255),
        new Color32(120, 50, 170, 255),
        new Color32(230, 0, 160, 255),
        new Color32(130, 80, 40, 255),
        new Color32(128, 128, 128, 255),
        new Color32(140, 220, 80, 255),
        new Color32(0, 90, 50, 255),
        new Color32(110, 190, 255, 255),
        new Color32(30, 120, 230, 255),
        new Color32(0, 200, 190, 255)
    };

    private readonly Material material;
    private readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

    public MaterialPool(Material material)
    {
        this.material = material;
    }

    public static Color GetColor(MyColors color)
    {
        return colors[(int)color];
    }

    public Material GetMaterial(MyColors color)
    {
        Material m;
        if (!materials.TryGetValue(color.ToString(), out m))
        {
            m = new Material(material) { color = GetColor(color) };
            materials.Add(color.ToString(), m);
        }
        return m;
    }

    public Material GetMaterial(MyTextures texture)
    {
        return GetTextureMaterial(flagsPath + texture);
    }

    /// <summary>
    /// A new list each time, as callers add tinted copies to it.
    /// </summary>
    public List<Material> GetMaterial(SpecialTextures texture)
    {
        return new List<Material>() { GetTextureMaterial(skinsPath + texture) };
    }

    private Material GetTextureMaterial(string path)
    {
        Material m;
        if (!materials.TryGetValue(path, out m))
        {
            m = new Material(material) { mainTexture = Resources.Load<Texture2D>(path) };
            materials.Add(path, m);
        }
        return m;
    }
}
