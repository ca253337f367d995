/*
 * Persists game state as JSON text files in the app's persistent data folder, one file per area:
 * main progress, shop items, no-ads, player stats, extra-life time and rating. Each Save method
 * builds a plain serialisable object, converts it with JsonUtility and overwrites its file. Each
 * Load method checks that the file exists, then either pushes the data into the owning manager or
 * applies first-run defaults. For no-ads and rating, only the file's existence matters. DateTime
 * goes through JsonDateTime as a long, since JsonUtility does not serialise DateTime.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Object = System.Object;

public class SaveLoad : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so saving and loading must happen after this component's Awake. File names are
    /// appended straight onto it.
    /// </summary>
    private string dataPath;

    /// <summary>
    /// Set by LoadGame: true when no main save file was found.
    /// </summary>
    public bool IsANewGame { get; private set; }

    private void Awake()
    {
        dataPath = Application.persistentDataPath;
    }

    public void SaveGame()
    {
        SaveData newSave = new SaveData();
        newSave.highScore = Core.Scoring.HighScore;
        newSave.gems = Core.GemManager.Gems;
        newSave.slowMoCount = PowerUps.PowerUpsManager.SlowMoCount;
        newSave.rapidFireCount = PowerUps.PowerUpsManager.RapidFireCount;
        newSave.level = Levels.Manager.CurrentLevel;
        newSave.chestLevelUnlockIndex = Chests.LevelUnlock.NextIndexToUnlock;
        newSave.isMusicOn = AudioManager.Settings.IsMusicOn;
        newSave.isSFXOn = AudioManager.Settings.IsSFXOn;

        string json = JsonUtility.ToJson(newSave);

        // StreamWriter opened on a path replaces any existing file, so each save holds only the
        // latest state.
        using (StreamWriter writer = new StreamWriter(dataPath + "SaveData_v2.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void SaveShopItems()
    {
        ShopItemSaveData newSave = new ShopItemSaveData();
        newSave.shopItems = Core.ShopManager.SaveAll();

        string json = JsonUtility.ToJson(newSave);

        using (StreamWriter writer = new StreamWriter(dataPath + "ShopItemsData.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void LoadShopItems()
    {
        if (File.Exists(dataPath + "ShopItemsData.txt"))
        {
            string jsonString = File.ReadAllText(dataPath + "ShopItemsData.txt");
            ShopItemSaveData data = JsonUtility.FromJson<ShopItemSaveData>(jsonString);

            Core.ShopManager.LoadAll(data.shopItems);
        }
        // first time ever playing this game
        else
        {
            // No shop file means a first run, so the shop sets up its defaults.
            Core.ShopManager.NewSave();
        }
    }

    /// <summary>
    /// Returns whether a main save existed. Both paths set gems, high score, level, power-ups,
    /// chest index and audio settings, so callers see complete state either way.
    /// </summary>
    public bool LoadGame()
    {
        if (File.Exists(dataPath + "SaveData_v2.txt"))
        {
            IsANewGame = false;
            string jsonString = File.ReadAllText(dataPath + "SaveData_v2.txt");
            SaveData data = JsonUtility.FromJson<SaveData>(jsonString);

            Core.GemManager.SetGems(data.gems);
            Core.Scoring.SetHighScore(data.highScore);
            PowerUps.PowerUpsManager.LoadSave(data.slowMoCount, data.rapidFireCount);
            Levels.Manager.SetLevel(data.level);
            Chests.LevelUnlock.Load(data.chestLevelUnlockIndex);
            AudioManager.Settings.LoadSettings(data.isMusicOn, data.isSFXOn);

            // The debug level jump is applied after the saved level, so it overrides it.
            if (Core.DebugSettings.JumpToLevel)
            {
                Levels.Manager.SetLevel(Core.DebugSettings.LevelToJumpTo);
            }
            return true;
        }
        else
        {
            Core.GemManager.SetGems(0);
            Core.Scoring.SetHighScore(0);
            Levels.Manager.SetLevel(0);
            IsANewGame = true;
            PowerUps.PowerUpsManager.NewSave();
            Chests.LevelUnlock.Load(0);
            // A new game starts with music and sound effects on.
            AudioManager.Settings.LoadSettings(true, true);

            if (Core.DebugSettings.JumpToLevel)
            {
                Levels.Manager.SetLevel(Core.DebugSettings.LevelToJumpTo);
            }

            return false;
        }
    }

    public void SaveNoAds()
    {
        NoAds newSave = new NoAds();
        newSave.noAds = true;

        string json = JsonUtility.ToJson(newSave);

        using (StreamWriter writer = new StreamWriter(dataPath + "NoAds.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void LoadNoAds()
    {
        if (File.Exists(dataPath + "NoAds.txt"))
        {
            // Only the file's presence counts; its contents are never read.
            Core.AdManager.SetNoAds();
        }
    }

    public void SavePlayerData()
    {
        PlayerStatsSave newSave = Core.PlayerStats.SaveData();

        string json = JsonUtility.ToJson(newSave);

        using (StreamWriter writer = new StreamWriter(dataPath + "PlayerStats_v2.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void LoadPlayerData()
    {
        if (File.Exists(dataPath + "PlayerStats_v2.txt"))
        {
            string jsonString = File.ReadAllText(dataPath + "PlayerStats_v2.txt");
            PlayerStatsSave data = JsonUtility.FromJson<PlayerStatsSave>(jsonString);

            Core.PlayerStats.LoadData(data);
        }
    }

    public void SaveLives()
    {
        // The implicit conversion turns the DateTime into a JsonDateTime holding its UTC file
        // time.
        JsonDateTime newSave = Core.Lives.ExtraLifeEndTime;

        string json = JsonUtility.ToJson(newSave);
        Debug.Log(json);

        using (StreamWriter writer = new StreamWriter(dataPath + "Lives_v2.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void LoadLives()
    {
        if (File.Exists(dataPath + "Lives_v2.txt"))
        {
            string jsonString = File.ReadAllText(dataPath + "Lives_v2.txt");
            // Converts back through FromFileTime, so the loaded time is local, as Lives expects.
            System.DateTime data = JsonUtility.FromJson<JsonDateTime>(jsonString);

            Core.Lives.LoadData(data);
        }
        // first time
        else
        {
            // With no file, the end time is set to now, so no extra life is active.
            Core.Lives.LoadData(System.DateTime.Now);
        }
    }

    public void SaveHasRated()
    {
        HasRatedGame newSave = new HasRatedGame();
        newSave.hasRatedGame = true;

        string json = JsonUtility.ToJson(newSave);

        using (StreamWriter writer = new StreamWriter(dataPath + "HasRated.txt"))
        {
            writer.WriteLine(json);
        }
    }

    public void LoadHasRated()
    {
        if (File.Exists(dataPath + "HasRated.txt"))
        {
            Core.RatingManager.SetHasDoneRating();
        }
    }
}

/// <summary>
/// Field names become the JSON keys; a key missing from an older file leaves that field at its
/// default when loading.
/// </summary>
[System.Serializable]
public class SaveData
{
    public int highScore;
    public int gems;
    public int slowMoCount;
    public int rapidFireCount;
    public int level;
    public int chestLevelUnlockIndex;
    public bool isMusicOn;
    public bool isSFXOn;
}

[System.Serializable]
public class ShopItemSaveData
{
    public List<ShopItemSave> shopItems;
}

[System.Serializable]
public class LivesData
{
    public System.DateTime extraLifeEndTime;
}

[System.Serializable]
public class NoAds
{
    public bool noAds;
}

[System.Serializable]
public class ShopItemSave
{
    public int Id;
    public bool IsUnlocked;
    public bool IsActive;
    public bool IsSelectedOnce;
}

[System.Serializable]
public class PlayerStatsSave
{
    public int attempts;
    public int successes;
    public int fails;
    public int bossesBeaten;
    public int paintFired;
    public int floorsFilled;
    public int chestsOpened;
    public int timeInGame;
}

[System.Serializable]
public class HasRatedGame
{
    public bool hasRatedGame;
}

/*
 * fixes datetime serialisation
 */
struct JsonDateTime
{
    /// <summary>
    /// Windows file time in UTC, counted in 100-nanosecond ticks.
    /// </summary>
    public long value;

    public static implicit operator System.DateTime(JsonDateTime jdt)
    {
        Debug.Log("Converted to time");
        // Gives back a local-kind value, to compare against the local DateTime.Now in Lives.
        return System.DateTime.FromFileTime(jdt.value);
    }
    public static implicit operator JsonDateTime(System.DateTime dt)
    {
        Debug.Log("Converted to JDT");
        JsonDateTime jdt = new JsonDateTime();
        // A Local value such as DateTime.Now is converted to UTC first, so together with
        // FromFileTime the round trip gives back the same moment.
        jdt.value = dt.ToFileTimeUtc();
        return jdt;
    }
}
