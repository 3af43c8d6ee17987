/*
 * Static wrappers over PlayerPrefs for the game's stored settings and progress. Each setter calls
 * PlayerPrefs.Save right away. Each getter supplies the default that applies before anything is
 * stored.
 */
using UnityEngine;

public class MyPref : MonoBehaviour
{
    public static void setDate(string date)
    {
        PlayerPrefs.SetString("DailyReward", date);
        PlayerPrefs.Save();
    }

    public static string getDate()
    {
        return PlayerPrefs.GetString("DailyReward", string.Empty);
    }

    public static void setNoAD()
    {
        PlayerPrefs.SetInt("NoAD", 1);
        PlayerPrefs.Save();
    }

    public static bool getNoAD()
    {
        return PlayerPrefs.GetInt("NoAD", 0) == 1;
    }

    public static void setCoin(int Cash)
    {
        // Adds to the stored balance rather than replacing it. Starting from the default of 50,
        // setCoin(20) stores 70, and setCoin(-30) then stores 40.
        PlayerPrefs.SetInt("CoinsValue", getCoin() + Cash);
        PlayerPrefs.Save();
    }

    public static int getCoin()
    {
        return PlayerPrefs.GetInt("CoinsValue", 50);
    }

    public static void setDay(int i)
    {
        PlayerPrefs.SetInt("day", i);
        PlayerPrefs.Save();
    }

    public static int getDay()
    {
        return PlayerPrefs.GetInt("day", 0);
    }

    public static void setSound()
    {
        // Toggles the stored flag on every call; the flag starts as on.
        PlayerPrefs.SetInt("Sound", (getSound()) ? 0 : 1);
        PlayerPrefs.Save();
    }

    public static bool getSound()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void setMusic()
    {
        // Toggles between 1 and 0; from the default 1, one call stores 0.
        PlayerPrefs.SetInt("Music", 1 - (getMusic()));
        PlayerPrefs.Save();
    }

    public static int getMusic()
    {
        return PlayerPrefs.GetInt("Music", 1);
    }

    public static void setMode(int data)
    {
        PlayerPrefs.SetInt("Mode", data);
        PlayerPrefs.Save();
    }

    public static int getMode()
    {
        // HelpAnim stores 0 for slide and 1 for tap, and Slot ignores drops in mode 1.
        return PlayerPrefs.GetInt("Mode", 1);
    }

    public static void setHelp()
    {
        // Stores 0; getHelp returns 1 until this has been called.
        PlayerPrefs.SetInt("HelpScreen", 0);
        PlayerPrefs.Save();
    }

    public static int getHelp()
    {
        return PlayerPrefs.GetInt("HelpScreen", 1);
    }

    /// <summary>
    /// Encodes the text as UTF-16 bytes, converts them to UTF-8 and decodes them back, so
    /// well-formed text comes back with the same characters.
    /// </summary>
    public static string getStrings(string unicodeString)
    {

        System.Text.Encoding utf8 = System.Text.Encoding.UTF8;


        System.Text.Encoding unicode = System.Text.Encoding.Unicode;


        byte[] unicodeBytes = unicode.GetBytes(unicodeString);


        byte[] utf8Bytes = System.Text.Encoding.Convert(unicode, utf8, unicodeBytes);


        char[] utf8Chars = new char[utf8.GetCharCount(utf8Bytes, 0, utf8Bytes.Length)];

        utf8.GetChars(utf8Bytes, 0, utf8Bytes.Length, utf8Chars, 0);

        return new string(utf8Chars);
    }
}
