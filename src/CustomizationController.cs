/*
 * Applies cube looks by assigning MaterialController.Materials: plain colors, flag patterns built
 * from nine materials, and special textures. When the chosen item is not owned it greys the
 * materials out, and in every case it raises TextureChanged. Ownership lives in two static int
 * arrays that are loaded once from PlayerPrefs and shared by every instance. Owned choices are
 * saved as a public method name plus an int argument and replayed through reflection on Start. A
 * locked choice is remembered instead, so UnlockItem can mark it owned and replay it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;

public class CustomizationController : MonoBehaviour
{
    /// <summary>
    /// Each member's position is its index into ownedFlags and the int saved as the method
    /// argument, so reordering or inserting members changes what stored ownership and saved choices
    /// mean.
    /// </summary>
    public enum Flags
    {
        France,
        Italy,
        Germany,
        Netherlands,
        USA,
        Canada,
        Algeria,
        Spain,
        Sweden,
        India,
        UAE,
        Mexico,
        Korea,
        China,
        Japan,
        UK,
        Australia,
        Morocco,
        Ireland,
        Belgium,
        Russia
    }

    [SerializeField]
    private Material material;

    [SerializeField]
    private bool loadPlayerChoice;

    /// <summary>
    /// Subscribers get the item state and type after the materials and greyscale have already been
    /// applied.
    /// </summary>
    public event Action<ItemState, ItemType> TextureChanged;
    /// <summary>
    /// Shared with CategoryButtonController, which checks whether this saved method name contains a
    /// button's name to decide which category is selected.
    /// </summary>
    private static readonly string methodNameKey = DataHelper.SelectedTextureKey;
    private const string methodArgumentKey = "MethodArgument";
    private const string flagsKey = "OwnedFlags";
    private const string specialKey = "OwnedSpecial";
    /// <summary>
    /// Indexed by enum value, with 1 marking an owned item. The arrays are static, so all instances
    /// and RestoreItem see the same ones.
    /// </summary>
    private static int[] ownedFlags;
    private static int[] ownedSpecial;

    /// <summary>
    /// Written to the _EffectAmount shader property of every displayed material while a locked item
    /// is shown; 0 removes the effect.
    /// </summary>
    private const float grey = 0.9f;
    private const string greyScale = "_EffectAmount";
    private MaterialPool mPool;
    /// <summary>
    /// Method name and argument of the last locked item shown; UnlockItem replays them.
    /// </summary>
    private string currentMethodName;
    private ItemType currentItemType;
    public int CurrentMethodArgument { get; private set; }

    void Awake()
    {
        // Awake runs before any Start in the scene, so the pool exists and ownership is loaded
        // before LoadPlayerChoice. Subscribers attached in other Awake methods, such as
        // CubeTextureAnimation's, already hear the first TextureChanged.
        Initialize();
        mPool = new MaterialPool(material);
    }

    void Start()
    {
        // Only instances with loadPlayerChoice set in the Inspector restore the saved look.
        if (loadPlayerChoice)
        {
            LoadPlayerChoice();
        }
    }

    private void LoadPlayerChoice()
    {
        // With nothing saved, SetColor is replayed with Turquoise.
        string methodName = PlayerPrefs.GetString(methodNameKey, "SetColor");
        var methodArgument = PlayerPrefs.GetInt(methodArgumentKey, (int)MyColors.Turquoise);

        // The saved name must still match a public method of this class. Renaming SetColor,
        // SetFlag, SetSpecialTexture or SetSpecialTexutreWithColor breaks choices already stored
        // in PlayerPrefs.
        InvokeMethodByName(methodName, methodArgument);
    }

    /// <summary>
    /// Called only from SetColor and the owned branches, so a locked preview never overwrites the
    /// last owned choice.
    /// </summary>
    private static void SavePlayerChoice(string methodName, int argument)
    {
        PlayerPrefs.SetString(methodNameKey, methodName);
        PlayerPrefs.SetInt(methodArgumentKey, argument);
    }

    void InvokeMethodByName(string methodName, object methodArgument)
    {
        Type t = GetType();
        // GetMethod without binding flags finds only public methods; an unknown name returns null,
        // and Invoke then throws NullReferenceException. The boxed int matches each setter's
        // single int parameter.
        MethodInfo m = t.GetMethod(methodName);
        m.Invoke(this, new object[] { methodArgument });
    }

    private void LockToggle(ItemState state, ItemType type)
    {
        // Greys whatever list is in MaterialController.Materials at the time of the call, so each
        // setter must assign its materials before calling this. A material that appears several
        // times in a flag list is simply set more than once.
        foreach (var cubeMaterial in MaterialController.Materials)
        {
            if (state == ItemState.Locked)
            {
                cubeMaterial.SetFloat(greyScale, grey);
            }
            else
            {
                cubeMaterial.SetFloat(greyScale, 0);
            }
        }
        // UnlockItem reads this to pick which ownership array to update.
        currentItemType = type;
        OnTextureChanged(state, type);
    }

    private void SetCurrentMethod( string name, int argument)
    {
        // Stores only the replay target and saves nothing, so a locked preview is lost on restart.
        currentMethodName = name;
        CurrentMethodArgument = argument;
    }

    public void UnlockItem()
    {
        // Relies on the values from the last LockToggle and SetCurrentMethod, so call it only
        // after a locked flag or special texture has been shown. Example: SetFlag(5) on an unowned
        // Canada stores ("SetFlag", 5); here ownedFlags[5] becomes 1 and is saved under flagsKey.
        if (currentItemType == ItemType.Flags)
        {
            ownedFlags[CurrentMethodArgument] = 1;
            // Persists the whole array under the key that Initialize reads back through
            // DataHelper.Deserialize.
            DataHelper.Save(ownedFlags.Join(","), flagsKey);
            AnalyticsEvent.ItemAcquired(AcquisitionType.Soft,"store",100,
                CurrentMethodArgument.ToString(), currentItemType.ToString(), null);
        }
        else if (currentItemType == ItemType.Special)
        {
            ownedSpecial[CurrentMethodArgument] = 1;
            DataHelper.Save(ownedSpecial.Join(","), specialKey);
            AnalyticsEvent.ItemAcquired(AcquisitionType.Premium,"store",0.99f,
                CurrentMethodArgument.ToString(), currentItemType.ToString(), null);
        }

        // The replay now takes the owned branch, so it saves the choice, clears the grey and
        // raises TextureChanged with Unlocked.
        InvokeMethodByName(currentMethodName, CurrentMethodArgument);

    }

    private static void Initialize()
    {
        // Loads only once per process, and later instances reuse the static arrays. With nothing
        // saved, DataHelper.DefaultValue builds a stored form sized to the enum's member count.
        if (ownedFlags == null || ownedSpecial == null)
        {
            ownedFlags = DataHelper.Deserialize(PlayerPrefs.GetString(flagsKey,
                DataHelper.DefaultValue(Enum.GetNames(typeof(Flags)).Length)));
            ownedSpecial = DataHelper.Deserialize(PlayerPrefs.GetString(specialKey,
                DataHelper.DefaultValue(Enum.GetNames(typeof(SpecialTextures)).Length)));
        }
    }

    public static void RestoreItem(SpecialTextures product)
    {
        // Static, so it works without an instance. It rereads the saved array instead of trusting
        // ownedSpecial, then assigns the result back so loaded instances see the restored product.
        // Restoring any special texture also sets RemoveAds.NoAds.
        RemoveAds.NoAds = true;
        var array = PlayerPrefs.GetString(specialKey, DataHelper.DefaultValue(Enum.GetNames(typeof(SpecialTextures)).Length));
        var texturesArr = ownedSpecial = DataHelper.Deserialize(array);
        texturesArr[(int)product] = 1;
        DataHelper.Save(texturesArr.Join(","), specialKey);
    }

    [EnumAction(typeof(MyColors))]
    public void SetColor(int color)
    {
        MyColors myColor = (MyColors) color;
        // Colors have no ownership check: the choice is always saved and shown unlocked, and the
        // single-entry list replaces any flag pattern.
        MaterialController.Materials = new List<Material>()
        {
            mPool.GetMaterial(myColor)
        };
        SavePlayerChoice("SetColor", color);
        LockToggle(ItemState.Unlocked, ItemType.Flags);
    }

    [EnumAction(typeof(Flags))]
    public void SetFlag(int flag)
    {
        Flags selectedFlag = (Flags) flag;
        // The switch only assigns the nine-material pattern. A value outside the enum hits default
        // and leaves the previous materials in place, and an index past the end of ownedFlags then
        // throws in the lookup below.
        switch (selectedFlag)
        {
            case Flags.France:
                SetFranceFlag();
                break;
            case Flags.Italy:
                SetItalyFlag();
                break;
            case Flags.Germany:
                SetGermanyFlag();
                break;
            case Flags.Netherlands:
                SetNetherlandsFlag();
                break;
            case Flags.USA:
                SetUSAFlag();
                break;
            case Flags.Canada:
                SetCanadaFlag();
                break;
            case Flags.Algeria:
                SetAlgeriaFlag();
                break; 
            case Flags.Spain:
                SetSpainFlag();
                break;
            case Flags.Sweden:
                SetSwedenFlag();
                break;
            case Flags.India:
                SetIndiaFlag();
                break;
            case Flags.UAE:
                SetUAEFlag();
                break;
            case Flags.Mexico:
                SetMexicoFlag();
                break;
            case Flags.Korea:
                SetKoreaFlag();
                break;
            case Flags.China:
                SetChinaFlag();
                break;
            case Flags.Japan:
                SetJapanFlag();
                break;
            case Flags.UK:
                SetUKFlag();
                break;
            case Flags.Australia:
                SetAustraliaFlag();
                break;
            case Flags.Morocco:
                SetMoroccoFlag();
                break;
            case Flags.Ireland:
                SetIrelandFlag();
                break;
            case Flags.Belgium:
                SetBelgiumFlag();
                break;
            case Flags.Russia:
                SetRussiaFlag();
                break;
            default:
                break;
        }

        // The look is applied either way, so a locked flag can still be previewed. Ownership
        // decides only between saving the choice and remembering it for UnlockItem under the grey.
        if (ownedFlags[flag] == 1)//is owned
        {
            SavePlayerChoice("SetFlag", flag);
            LockToggle(ItemState.Unlocked, ItemType.Flags);
        }
        else
        {
            SetCurrentMethod("SetFlag", flag);
            LockToggle(ItemState.Locked, ItemType.Flags);
        }
    }

    [EnumAction(typeof(SpecialTextures))]
    public void SetSpecialTexture(int special)
    {
        SpecialTextures custom = (SpecialTextures)special;
        // Uses the pool's material list for the texture as is, unlike SetSpecialTexutreWithColor,
        // which appends tinted copies.
        MaterialController.Materials = mPool.GetMaterial(custom);

        if (ownedSpecial[special] == 1)//is owned
        {
            SavePlayerChoice("SetSpecialTexture", special);
            LockToggle(ItemState.Unlocked, ItemType.Special);
        }
        else
        {
            SetCurrentMethod("SetSpecialTexture", special);
            LockToggle(ItemState.Locked, ItemType.Special);
        }
    }

    [EnumAction(typeof(SpecialTextures))]
    public void SetSpecialTexutreWithColor(int special)
    {
        SpecialTextures custom = (SpecialTextures)special;
        List<Material> materials = mPool.GetMaterial(custom);
        var colors = new List<Color>()
        {
            MaterialPool.GetColor(MyColors.Yellow), MaterialPool.GetColor(MyColors.Orange),
            MaterialPool.GetColor(MyColors.Green), MaterialPool.GetColor(MyColors.Red), MaterialPool.GetColor(MyColors.DeepBlue),
        };
        // Appends one copy of the first pooled material per palette entry, five in all, each
        // tinted with a random palette color. Random.Range with int bounds excludes the upper
        // bound, so indices run from 0 to 4 and repeats are possible. A one-material texture ends
        // with six entries, and each call creates five new Material instances.
        for (int i = 0; i < colors.Count; i++)
        {
            var material = new Material(materials[0]) { color = colors[UnityEngine.Random.Range(0, colors.Count)] };
            materials.Add(material);
        }

        MaterialController.Materials = materials;
       if (ownedSpecial[special] == 1)//is owned
        {
            SavePlayerChoice("SetSpecialTexutreWithColor", special);
            LockToggle(ItemState.Unlocked, ItemType.Special);
        }
        else
        {
            SetCurrentMethod("SetSpecialTexutreWithColor", special);
            LockToggle(ItemState.Locked, ItemType.Special);
        }
    }

    /// <summary>
    /// Each flag method fills the list with nine entries in the written order; a repeated variable
    /// puts the same material instance in several slots.
    /// </summary>
    private void SetRussiaFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Red);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.DeepBlue);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat1, mat1,
            mat3, mat3, mat3,
            mat2, mat2, mat2
        };
    }

    private void SetBelgiumFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Black);
        var mat2 = mPool.GetMaterial(MyColors.LightOrange);
        var mat3 = mPool.GetMaterial(MyColors.Red);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat2, mat3,
            mat1, mat2, mat3,
            mat1, mat2, mat3,
        };
    }

    private void SetIrelandFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Green);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Orange);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat2, mat3,
            mat1, mat2, mat3,
            mat1, mat2, mat3,
        };
    }

    private void SetMoroccoFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Red);
        var mat2 = mPool.GetMaterial(MyTextures.Morocco);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat1, mat1,
            mat1, mat2, mat1,
            mat1, mat1, mat1,
        };
    }

    private void SetAustraliaFlag()
    {
        // DeepBlue fills the two plain slots and the textured parts fill the other seven, with UM
        // and UR each used twice.
        var mat0 = mPool.GetMaterial(MyColors.DeepBlue);

        var mat1 = mPool.GetMaterial(MyTextures.Australia_UL);
        var mat2 = mPool.GetMaterial(MyTextures.Australia_UM);
        var mat3 = mPool.GetMaterial(MyTextures.Australia_UR);
        var mat4 = mPool.GetMaterial(MyTextures.Australia_MR);
        var mat5 = mPool.GetMaterial(MyTextures.Australia_BL);

        MaterialController.Materials = new List<Material>()
        {
            mat5, mat0, mat3,
            mat0, mat2, mat4,
            mat1, mat2, mat3
        };
    }

    private void SetUKFlag()
    {
        // UK_H and UK_V each appear twice around the single center piece, and each of the four
        // corner pieces appears once.
        var mat1 = mPool.GetMaterial(MyTextures.UK_H);
        var mat2 = mPool.GetMaterial(MyTextures.UK_V);
        var mat3 = mPool.GetMaterial(MyTextures.UK_Center);
        var mat4 = mPool.GetMaterial(MyTextures.UK_UL);
        var mat5 = mPool.GetMaterial(MyTextures.UK_UR);
        var mat6 = mPool.GetMaterial(MyTextures.UK_BL);
        var mat7 = mPool.GetMaterial(MyTextures.UK_BR);

        MaterialController.Materials = new List<Material>()
        {
            mat6, mat2, mat7,
            mat1, mat3, mat1,
            mat4, mat2, mat5
        };
    }

    private void SetJapanFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.White);
        var mat2 = mPool.GetMaterial(MyTextures.Japan);

        MaterialController.Materials = new List<Material>()
        {
           mat1, mat1, mat1,
           mat1, mat2, mat1,
           mat1, mat1, mat1
        };
    }

    private void SetChinaFlag()
    {
        var mat1 = mPool.GetMaterial(MyTextures.China_UL);
        var mat2 = mPool.GetMaterial(MyTextures.China_UM);
        var mat3 = mPool.GetMaterial(MyTextures.China_Center);
        var mat4 = mPool.GetMaterial(MyColors.Red);

        MaterialController.Materials = new List<Material>()
        {
            mat4, mat4, mat4,
            mat4, mat3, mat4,
            mat1, mat2, mat4
        };
    }

    private void SetKoreaFlag()
    {
        var mat1 = mPool.GetMaterial(MyTextures.Korea_Center);
        var mat2 = mPool.GetMaterial(MyTextures.Korea_UL);
        var mat3 = mPool.GetMaterial(MyTextures.Korea_UR);
        var mat4 = mPool.GetMaterial(MyTextures.Korea_BL);
        var mat5 = mPool.GetMaterial(MyTextures.Korea_BR);
        var mat6 = mPool.GetMaterial(MyColors.White);

        MaterialController.Materials = new List<Material>()
        {
            mat4, mat6, mat5,
            mat6, mat1, mat6,
            mat2, mat6, mat3
        };
    }

    private void SetMexicoFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Green);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Red);
        var mat4 = mPool.GetMaterial(MyTextures.Mexico);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat2, mat3,
            mat1, mat4, mat3,
            mat1, mat2, mat3
        };
    }

    private void SetUAEFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Red);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Black);
        var mat4 = mPool.GetMaterial(MyColors.Green);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat3, mat3,
            mat1, mat2, mat2,
            mat1, mat4, mat4
        };
    }

    private void SetIndiaFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Orange);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Green);
        var mat4 = mPool.GetMaterial(MyTextures.India);

        MaterialController.Materials = new List<Material>()
        {
            mat3, mat3, mat3,
            mat2, mat4, mat2,
            mat1, mat1, mat1
        };
    }

    private void SetSwedenFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.LightOrange);
        var mat2 = mPool.GetMaterial(MyColors.DeepBlue);

        MaterialController.Materials = new List<Material>()
        {
            mat2, mat1, mat2,
            mat1, mat1, mat1,
            mat2, mat1, mat2
        };
    }

    private void SetSpainFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.LightOrange);
        var mat2 = mPool.GetMaterial(MyColors.Red);
        var mat3 = mPool.GetMaterial(MyTextures.Spain);

        MaterialController.Materials = new List<Material>()
        {
            mat2, mat2, mat2,
            mat1, mat3, mat1,
            mat2, mat2, mat2
        };
    }

    private void SetAlgeriaFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.White);
        var mat2 = mPool.GetMaterial(MyColors.Green);
        var mat3 = mPool.GetMaterial(MyTextures.Algeria_Color);
        var mat4 = mPool.GetMaterial(MyTextures.Algeria_Star);

        MaterialController.Materials = new List<Material>()
        {
            mat2, mat3, mat1,
            mat2, mat4, mat1,
            mat2, mat3, mat1
        };
    }

    private void SetCanadaFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.White);
        var mat2 = mPool.GetMaterial(MyColors.Red);
        var mat3 = mPool.GetMaterial(MyTextures.Canada);

        MaterialController.Materials = new List<Material>()
        {
            mat2, mat1, mat2,
            mat2, mat3, mat2,
            mat2, mat1, mat2
        };
    }

    private void SetUSAFlag()
    {
        // USA_Star fills four slots and USA_Stripes fills five.
        var mat1 = mPool.GetMaterial(MyTextures.USA_Star);
        var mat2 = mPool.GetMaterial(MyTextures.USA_Stripes);

        MaterialController.Materials = new List<Material>()
        {
            mat2, mat2, mat2,
            mat1, mat1, mat2,
            mat1, mat1, mat2
        };
    }

    private void SetNetherlandsFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.DeepBlue);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Red);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat1, mat1,
            mat2, mat2, mat2,
            mat3, mat3, mat3
        };
    }

    private void SetGermanyFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Black);
        var mat2 = mPool.GetMaterial(MyColors.Red);
        var mat3 = mPool.GetMaterial(MyColors.LightOrange);
        MaterialController.Materials = new List<Material>()
        {
            mat3, mat3, mat3,
            mat2, mat2, mat2,
            mat1, mat1, mat1
        };
    }

    private void SetItalyFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.Green);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Red);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat2, mat3,
            mat1, mat2, mat3,
            mat1, mat2, mat3
        };
    }

    private void SetFranceFlag()
    {
        var mat1 = mPool.GetMaterial(MyColors.DeepBlue);
        var mat2 = mPool.GetMaterial(MyColors.White);
        var mat3 = mPool.GetMaterial(MyColors.Red);

        MaterialController.Materials = new List<Material>()
        {
            mat1, mat2, mat3,
            mat1, mat2, mat3,
            mat1, mat2, mat3
        };
    }


    private void OnTextureChanged(ItemState state, ItemType type)
    {
        // Copying the delegate to a local means the null check and the call use the same value.
        var handler = TextureChanged;
        if (handler != null) handler(state, type);
    }
}
