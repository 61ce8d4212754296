/*
 * Static helpers that read the level number and game mode from the active scene's name. They also
 * provide bit tests and sets on ints, turn comma-separated text into ints and store strings in
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine.SceneManagement;

public static class DataHelper
{
    public static int NumberOfLevels => 16;

    public static int LevelIndex
    {
        get
        {
            string name = SceneManager.GetActiveScene().name;
            // Every digit in the name is joined into one number. For example, "Level12" gives 12
            // and "Arcade 3" gives 3. A name with no digits makes int.Parse throw.
            return name.GetNumberFromString();
        }
    }

    public static GameMode GameMode
    {
        get
        {
            GameMode mode = GameMode.Classic;
            string name = SceneManager.GetActiveScene().name;

            if (name.Contains("Arcade"))
                mode = GameMode.Arcade;

            return mode;
        }
    }

    public static string ButtonPressEvent { get { return "button_press"; } }

    public static string LocationIndexKey { get { return "LocationIndex"; } }

    public static string SelectedTextureKey { get { return "SelectedTexture"; } }

    public static bool IsBitSet(this int number, int index)
    {
        // For example, 5 is binary 101, so index 2 returns true and index 1 returns false.
        int bitMask = 1 << index;

        return !((number & bitMask) == 0);
    }

    public static int SetBit(this int number, int index, bool state)
    {
        // The compound assignments only change the local copy. Callers must use the return value:
        // SetBit(5,1,true) gives 7 and SetBit(5,0,false) gives 4.
        if(state)
            return number |= 1 << index;

        return number &= ~(1 << index);
    }

    public static int[] Deserialize(this string value)
    {
        // "1,0,3" gives [1,0,3]. Any entry that is not an integer, such as a blank one, makes
        // int.Parse throw.
        string[] values = value.Split(',');
        int[] ret = new int[values.Length];

        for (int i = 0; i < values.Length; i++)
        {
            ret[i] = int.Parse(values[i]);
        }

        return ret;
    }

    public static int GetNumberFromString(this string levelName)
    {
        return int.Parse(new string(levelName.Where(char.IsDigit).ToArray()));
    }

    public static void Save(this string data, string key)
    {
        UnityEngine.PlayerPrefs.SetString(key, data);
    }

    public static string DefaultValue(int length)
    {
        return new int[length].Join(",");
    }
}
