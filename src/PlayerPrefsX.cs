/*
 * Wraps PlayerPrefs and stores bools as ints, true as 1 and false as 0; reading treats only a
 * stored 1 as true, so any other number reads false.
 */
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetInt(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }

    public static int GetInt(string name, int defaultValue)
    {
        return PlayerPrefs.GetInt(name, defaultValue);
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }
}
