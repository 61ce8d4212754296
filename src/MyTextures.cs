/// <summary>
/// The flag tiles, each loaded by MaterialPool from Resources/Textures/Flags/NAME.
/// </summary>
public enum MyTextures
{
    Morocco,
    Australia_UL,
    Australia_UM,
    Australia_UR,
    Australia_MR,
    Australia_BL,
    UK_H,
    UK_V,
    UK_Center,
    UK_UL,
    UK_UR,
    UK_BL,
    UK_BR,
    Japan,
    China_UL,
    China_UM,
    China_Center,
    Korea_Center,
    Korea_UL,
    Korea_UR,
    Korea_BL,
    Korea_BR,
    Mexico,
    India,
    Spain,
    Algeria_Color,
    Algeria_Star,
    Canada,
    USA_Star,
    USA_Stripes
}
