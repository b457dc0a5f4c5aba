using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's saved data. Every value lives in PlayerPrefs, so what is set is read back at once and, after
/// save(), when the game is started again.
/// </summary>
public static class LocalDB
{
    public static int gold
    {
        get { return PlayerPrefs.GetInt("gold"); }
        set { PlayerPrefs.SetInt("gold", value); }
    }

    public static int selectCar
    {
        get { return PlayerPrefs.GetInt("selectCar"); }
        set { PlayerPrefs.SetInt("selectCar", value); }
    }

    /// <summary>
    /// Bit i set means mount i is owned.
    /// </summary>
    public static byte unlockCar
    {
        get { return (byte)PlayerPrefs.GetInt("unlockCar"); }
        set { PlayerPrefs.SetInt("unlockCar", value); }
    }

    public static float musicVolume
    {
        get { return PlayerPrefs.GetFloat("musicVolume"); }
        set { PlayerPrefs.SetFloat("musicVolume", value); }
    }

    public static float soundVolume
    {
        get { return PlayerPrefs.GetFloat("soundVolume"); }
        set { PlayerPrefs.SetFloat("soundVolume", value); }
    }

    public static float gravitySensor
    {
        get { return PlayerPrefs.GetFloat("gravitySensor"); }
        set { PlayerPrefs.SetFloat("gravitySensor", value); }
    }

    public static bool soundOff
    {
        get { return PlayerPrefs.GetInt("soundOff") == 1; }
        set { PlayerPrefs.SetInt("soundOff", value ? 1 : 0); }
    }

    public static float runTime
    {
        get { return PlayerPrefs.GetFloat("runTime"); }
        set { PlayerPrefs.SetFloat("runTime", value); }
    }

    public static bool HasGuide
    {
        get { return PlayerPrefs.GetInt("HasGuide") == 1; }
        set { PlayerPrefs.SetInt("HasGuide", value ? 1 : 0); }
    }

    /// <summary>
    /// A fresh copy of the stored scores, best first.
    /// </summary>
    public static List<RankObj> rankList
    {
        get
        {
            List<RankObj> list = new List<RankObj>();
            int count = PlayerPrefs.GetInt("rankCount");
            for (int i = 0; i < count; i++)
            {
                list.Add(new RankObj(PlayerPrefs.GetString("rankName" + i), PlayerPrefs.GetInt("rankScore" + i)));
            }
            return list;
        }
    }

    /// <summary>
    /// First run: mount 0 owned, full volumes, gravity sensor in the middle.
    /// </summary>
    public static void Init()
    {
        if (PlayerPrefs.HasKey("unlockCar"))
            return;
        unlockCar = 1;
        musicVolume = 1f;
        soundVolume = 1f;
        gravitySensor = 0.5f;
        save();
    }

    public static void save()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds a score below those at least as good, so the list stays best first, and saves.
    /// </summary>
    public static void addScore(string name, int score)
    {
        List<RankObj> list = rankList;
        int idx = list.FindIndex(r => r.score < score);
        list.Insert(idx < 0 ? list.Count : idx, new RankObj(name, score));
        for (int i = 0; i < list.Count; i++)
        {
            PlayerPrefs.SetString("rankName" + i, list[i].name);
            PlayerPrefs.SetInt("rankScore" + i, list[i].score);
        }
        PlayerPrefs.SetInt("rankCount", list.Count);
        save();
    }
}
