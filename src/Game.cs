/*
 * Holds the game's progress, money, unlock flags and achievement counters as static fields that
 * any script reads and changes directly, and mirrors them to PlayerPrefs. LoadGameSettings fills
 * the fields from keys named after them, SaveGameSettings writes them back, and smaller Save and
 * Unlock methods persist one value at a time. Money changes feed checkAndUnlockAcheivements, which
 * compares counters to thresholds, records completed slots in the ScoresDemo arrays and
 * PlayerPrefs, and reports them through MenuScreenScript. The ScoresDemo arrays must exist before
 * loading or checking, and the completed array needs at least fifteen entries.
 */
using UnityEngine;

public class Game
{
    /// <summary>
    /// Starts at normal speed, 1.0, and is not persisted.
    /// </summary>
    public static float timeScaleInGame = 1.0f;

    public static GameState gameState;
    public static GameState lastState;
    public static GameScreens currentScreen;
    public static GameScreens lastScreen;

    /// <summary>
    /// Position in GameVariables.carSequenceIndex of the selected car, persisted under
    /// "currentCarIndex".
    /// </summary>
    public static int currentCarIndex = 0;
    public static int highScore = 0;
    public static int ratedGame = 0;
    public static int currentUnlockedMap = 0;
    public static int currentUnlockedMission = 0;
    public static int missionChaseUnlocked = 0;
    public static int missionPursuitUnlocked = 0;
    public static int selectedMission = 0;
    public static int selectedStage = 0;

    public static int totalStars = 0;
    public static int totalMoney = 0;
    public static int gamesPlayed = 0;
    public static int endlessPursuitScore = 0;
    public static int endlessChaseScore = 0;
    public static int achDriftCount = 0;
    public static int achThree = 0;
    public static int achFour = 0;
    public static int achFive = 0;
    public static int achGlobalRankOneAchieved = 0;
    public static int achDustbinCount = 0;
    public static int achConehitCount = 0;
    public static int achEndlessPlaysCount = 0;
    public static int videoAdsCount = 0;
    public static int adsRemoved = 0;

    /// <summary>
    /// The tutorial flags and levelFailedCount live only in memory; SaveGameSettings writes none of
    /// them.
    /// </summary>
    public static bool isGarageTutorial = false;
    public static bool showGarageAlert = false;
    public static int garageTutorialSteps = 0;
    public static int levelFailedCount = 0;

    public static string unlockedCarString = "ur0011111111c00111h0g0p0w0"; // Every carcType, alloy may not be the same bit array according to the car
    /// <summary>
    /// Default car data returned by LoadCarData for every car other than car 0 that has no saved
    /// entry.
    /// </summary>
    public static string lockedCarString = "l";
    public static string premiumCarString = "ur0000000000c00000h0g0p0w0"; // Every carcType, alloy may not be the same bit array according to the car

    public static bool mobileTrue = true;

    /// <summary>
    /// Starts at 1, and ResetSettings restores 1 rather than 0.
    /// </summary>
    public static int musicMuted = 1;
    /// <summary>
    /// Starts at -1 and is not persisted.
    /// </summary>
    public static int lastMissionPlayed = -1;

    public static void ResetSettings()
    {
        // Removes every key, including per-level stars, car data and achievement flags, none of
        // which has a field reset below.
        PlayerPrefs.DeleteAll();

        currentCarIndex = 0;
        highScore = 0;
        totalMoney = 0;
        currentUnlockedMap = 0;
        currentUnlockedMission = 0;
        totalStars = 0;
        gamesPlayed = 0;
        endlessPursuitScore = 0;
        endlessChaseScore = 0;
        achDriftCount = 0;
        achDustbinCount = 0;
        achThree = 0;
        achFour = 0;
        achFive = 0;
        musicMuted = 1;
        adsRemoved = 0;
        missionChaseUnlocked = 0;
        missionPursuitUnlocked = 0;
        achConehitCount = 0;
        achEndlessPlaysCount = 0;
        selectedMission = 0;
        selectedStage = 0;

        // Rewrites the reset values so their keys exist again; ratedGame, videoAdsCount and
        // achGlobalRankOneAchieved keep their in-memory values.
        SaveGameSettings();
    }

    /// <summary>
    /// Writes twenty fields under keys matching their names without calling PlayerPrefs.Save;
    /// ratedGame, videoAdsCount and achGlobalRankOneAchieved are stored by their own methods
    /// instead.
    /// </summary>
    public static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("currentCarIndex", currentCarIndex);
        PlayerPrefs.SetInt("highScore", highScore);
        PlayerPrefs.SetInt("totalMoney", totalMoney);
        PlayerPrefs.SetInt("currentUnlockedMap", currentUnlockedMap);
        PlayerPrefs.SetInt("currentUnlockedMission", currentUnlockedMission);
        PlayerPrefs.SetInt("totalStars", totalStars);
        PlayerPrefs.SetInt("musicMuted", musicMuted);
        PlayerPrefs.SetInt("gamesPlayed", gamesPlayed);
        PlayerPrefs.SetInt("endlessPursuitScore", endlessPursuitScore);
        PlayerPrefs.SetInt("endlessChaseScore", endlessChaseScore);
        PlayerPrefs.SetInt("achDriftCount", achDriftCount);
        PlayerPrefs.SetInt("achDustbinCount", achDustbinCount);
        PlayerPrefs.SetInt("achThree", achThree);
        PlayerPrefs.SetInt("achFour", achFour);
        PlayerPrefs.SetInt("achFive", achFive);
        PlayerPrefs.SetInt("adsRemoved", adsRemoved);
        PlayerPrefs.SetInt("missionChaseUnlocked", missionChaseUnlocked);
        PlayerPrefs.SetInt("missionPursuitUnlocked", missionPursuitUnlocked);
        PlayerPrefs.SetInt("achConehitCount", achConehitCount);
        PlayerPrefs.SetInt("achEndlessPlaysCount", achEndlessPlaysCount);
    }

    public static void LoadGameSettings()
    {
        // Each read falls back to the field's current value, so a missing key leaves the field as
        // it was rather than zeroing it.
        currentCarIndex = PlayerPrefs.GetInt("currentCarIndex", currentCarIndex);
        highScore = PlayerPrefs.GetInt("highScore", highScore);
        totalMoney = PlayerPrefs.GetInt("totalMoney", totalMoney);
        currentUnlockedMap = PlayerPrefs.GetInt("currentUnlockedMap", currentUnlockedMap);
        currentUnlockedMission = PlayerPrefs.GetInt("currentUnlockedMission", currentUnlockedMission);
        totalStars = PlayerPrefs.GetInt("totalStars", totalStars);
        musicMuted = PlayerPrefs.GetInt("musicMuted", musicMuted);
        gamesPlayed = PlayerPrefs.GetInt("gamesPlayed", gamesPlayed);
        endlessPursuitScore = PlayerPrefs.GetInt("endlessPursuitScore", endlessPursuitScore);
        endlessChaseScore = PlayerPrefs.GetInt("endlessChaseScore", endlessChaseScore);
        achDriftCount = PlayerPrefs.GetInt("achDriftCount", achDriftCount);
        achDustbinCount = PlayerPrefs.GetInt("achDustbinCount", achDustbinCount);
        achThree = PlayerPrefs.GetInt("achThree", achThree);
        achFour = PlayerPrefs.GetInt("achFour", achFour);
        achFive = PlayerPrefs.GetInt("achFive", achFive);
        adsRemoved = PlayerPrefs.GetInt("adsRemoved", adsRemoved);
        // Unlike its neighbours, this read falls back to 0 regardless of the field's current
        // value.
        achGlobalRankOneAchieved = PlayerPrefs.GetInt("achGlobalRankOneAchieved", 0);
        missionChaseUnlocked = PlayerPrefs.GetInt("missionChaseUnlocked", missionChaseUnlocked);
        missionPursuitUnlocked = PlayerPrefs.GetInt("missionPursuitUnlocked", missionPursuitUnlocked);
        ratedGame = PlayerPrefs.GetInt("ratedGame", ratedGame);
        achConehitCount = PlayerPrefs.GetInt("achConehitCount", achConehitCount);
        achEndlessPlaysCount = PlayerPrefs.GetInt("achEndlessPlaysCount", achEndlessPlaysCount);
        videoAdsCount = PlayerPrefs.GetInt("videoAdsCount", videoAdsCount);

        // Any stored nonzero value counts as completed; a missing key reads as 0 and clears the
        // in-memory flag.
        for (int i = 0; i < ScoresDemo.achievementsCompleted.Length; i++)
        {
            if (PlayerPrefs.GetInt("achievementsCompleted" + i, 0) == 0)
            {
                ScoresDemo.achievementsCompleted[i] = false;
            }
            else
            {
                ScoresDemo.achievementsCompleted[i] = true;
            }
        }

        for (int i = 0; i < ScoresDemo.achievementsCompletedGooglePlay.Length; i++)
        {
            if (PlayerPrefs.GetInt("achievementsCompletedGooglePlay" + i, 0) == 0)
            {
                ScoresDemo.achievementsCompletedGooglePlay[i] = false;
            }
            else
            {
                ScoresDemo.achievementsCompletedGooglePlay[i] = true;
            }
        }
    }

    public static void SaveCarData(int carID, string carData)
    {
        // The key is "heroCar" followed by the id, for example "heroCar3" for car 3.
        PlayerPrefs.SetString("heroCar" + carID, carData);
    }

    public static string LoadCarData(int carID)
    {
        // With nothing saved, car 0 gets unlockedCarString and every other car gets
        // lockedCarString.
        return PlayerPrefs.GetString("heroCar" + carID, carID == 0 ? unlockedCarString : lockedCarString);
    }

    public static void SaveStarValue(int area, int mission, int stars)
    {
        // The key joins area and mission digits: area 1, mission 4 gives "stars14". Saving 3 over
        // a stored 1 adds 2 to totalStars; saving 2 afterwards changes nothing. totalStars itself
        // is not saved here.
        int starPrev = PlayerPrefs.GetInt("stars" + area + mission, 0);

        // Only a better result is saved; totalStars grows by the difference.
        if (stars > starPrev)
        {
            totalStars += stars - starPrev;
            starPrev = stars;
            PlayerPrefs.SetInt("stars" + area + mission, starPrev);
            PlayerPrefs.Save();
        }
    }

    public static int LoadStarValue(int area, int mission)
    {
        return PlayerPrefs.GetInt("stars" + area + mission, 0);
    }

    public static void AddMoneyToVault(int money)
    {
        // Only the in-memory total changes, and SaveMoneyInGame persists it; negative amounts are
        // added as well, with no floor.
        totalMoney += money;

        checkAndUnlockAcheivements();
    }

    public static void SetState(GameState mGameState)
    {
        gameState = mGameState;
        // Also copies the state to GameManager.instance, so that object must exist when this runs.
        GameManager.instance.gameState = mGameState;
        lastState = gameState;
    }


    public static void SaveCarIndexValue()
    {
        PlayerPrefs.SetInt("currentCarIndex", currentCarIndex);
    }

    internal static void SaveGamesPlayed()
    {
        PlayerPrefs.SetInt("gamesPlayed", gamesPlayed);
    }

    internal static void SaveMusicStatus()
    {
        PlayerPrefs.SetInt("musicMuted", musicMuted);
    }

    /// <summary>
    /// Defaults to 1; passing 0 locks the mode again. The value is not flushed with
    /// PlayerPrefs.Save.
    /// </summary>
    internal static void UnlockPursuitMission(int mUnlockStatus = 1)
    {
        missionPursuitUnlocked = mUnlockStatus;
        PlayerPrefs.SetInt("missionPursuitUnlocked", missionPursuitUnlocked);
    }

    internal static void UnlockPoliceChaseMission(int mUnlockStatus = 1)
    {
        missionChaseUnlocked = mUnlockStatus;
        PlayerPrefs.SetInt("missionChaseUnlocked", missionChaseUnlocked);
    }

    internal static void SetMaxUnlockedMapLevels(int map)
    {
        // Stores the larger of the saved count and selectedMission, so the value for a map never
        // goes down: a saved 5 with selectedMission 3 keeps 5.
        PlayerPrefs.SetInt("maxLevelsMap" + map, Mathf.Max(GetMaxUnlockedMapLevels(map), selectedMission));
    }

    internal static int GetMaxUnlockedMapLevels(int map)
    {
        // With no default argument, a map that was never saved reads as 0.
        return PlayerPrefs.GetInt("maxLevelsMap" + map);
    }

    internal static void SaveCurrentUnlockedMap()
    {
        PlayerPrefs.SetInt("currentUnlockedMap", currentUnlockedMap);
    }

    /// <summary>
    /// Backed directly by PlayerPrefs with no static field, so each read and write goes to storage.
    /// </summary>
    public static int garageVisted
    {
        get
        {
            return PlayerPrefs.GetInt("garageVisted", 0);
        }

        set
        {
            PlayerPrefs.SetInt("garageVisted", value);
        }
    }

    public static void SaveRatedGame(int rtdGame)
    {
        ratedGame = rtdGame;
        PlayerPrefs.SetInt("ratedGame", rtdGame);
    }

    public static void SaveStarsInGame()
    {
        PlayerPrefs.SetInt("totalStars", totalStars);
        PlayerPrefs.Save();
    }

    public static void SaveMoneyInGame()
    {
        PlayerPrefs.SetInt("totalMoney", totalMoney);
        // Flushes to disk first and then re-runs the achievement checks, so the money threshold is
        // tested against the total just saved.
        PlayerPrefs.Save();

        checkAndUnlockAcheivements();
    }

    /// <summary>
    /// Writes the PlayerPrefs flag and the matching ScoresDemo.achievementsCompletedGooglePlay
    /// entry together, stored as 1 or 0.
    /// </summary>
    public static void setAchievementGooglePlayStatus(bool value, int index)
    {
        // Indices at or past the array length are ignored, so nothing is stored for them.
        if (index >= ScoresDemo.achievementsCompletedGooglePlay.Length)
        {
            return;
        }

        if (value == true)
        {
            PlayerPrefs.SetInt("achievementsCompletedGooglePlay" + index, 1);
            ScoresDemo.achievementsCompletedGooglePlay[index] = true;
        }
        else
        {
            PlayerPrefs.SetInt("achievementsCompletedGooglePlay" + index, 0);
            ScoresDemo.achievementsCompletedGooglePlay[index] = false;
        }
    }

    /// <summary>
    /// Keeps the PlayerPrefs flag and the ScoresDemo.achievementsCompleted entry in step, 1 for
    /// true and 0 for false.
    /// </summary>
    public static void setAchievementStatus(bool value, int index)
    {
        if (index >= ScoresDemo.achievementsCompleted.Length)
        {
            return;
        }

        if (value == true)
        {
            PlayerPrefs.SetInt("achievementsCompleted" + index, 1);
            ScoresDemo.achievementsCompleted[index] = true;
        }
        else
        {
            PlayerPrefs.SetInt("achievementsCompleted" + index, 0);
            ScoresDemo.achievementsCompleted[index] = false;
        }
    }

    /// <summary>
    /// Checks fifteen slots, 0 to 14, each guarded by its completed flag so a slot is set and
    /// reported only once. The indexing here skips the length check that setAchievementStatus
    /// makes, so achievementsCompleted needs at least fifteen entries.
    /// </summary>
    public static void checkAndUnlockAcheivements()
    {
        int AchIndex = 0;

        // carPurchaseCount is read from PlayerPrefs and defaults to 1 when never saved.
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.carPurchaseCount >= 10)
        {
            setAchievementStatus(true, AchIndex);

            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 1;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.totalMoney >= 100000)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 2;
        // Slots 2 and 7 both test achThree: reaching 10 completes slot 7, and reaching 50
        // completes slot 2.
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achThree >= 50)//achThree - FiftyThree Bumps Completed
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 3;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achFour >= 10)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 4;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achFive >= 50)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 5;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achDriftCount >= 50)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 6;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false)
        {
            // Either endless score at 200 or more is enough.
            if (Game.endlessChaseScore >= 200 || Game.endlessPursuitScore >= 200)
            {
                setAchievementStatus(true, AchIndex);
                MenuScreenScript.ReportAch(AchIndex);
            }
        }

        AchIndex = 7;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achThree >= 10)//MysteryMansion - 10 Coins In Level Collection
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 8;
        // A non-negative currentUnlockedMission passes the second test, so this completes once
        // currentUnlockedMap is above 0.
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.currentUnlockedMap > 0 && Game.currentUnlockedMission >= 0)//RiskyRocket
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 9;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achGlobalRankOneAchieved == 1)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 10;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achDustbinCount >= 100)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 11;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achConehitCount >= 200)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 12;
        // levelFailedCount is neither loaded nor saved, so this counts only failures since the
        // game started.
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.levelFailedCount >= 2)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 13;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.achEndlessPlaysCount >= 50)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }

        AchIndex = 14;
        if (ScoresDemo.achievementsCompleted[AchIndex] == false && Game.videoAdsCount >= 10)
        {
            setAchievementStatus(true, AchIndex);
            MenuScreenScript.ReportAch(AchIndex);
        }
    }

    public static void SaveRemoveAds()
    {
        PlayerPrefs.SetInt("adsRemoved", adsRemoved);
    }

    public static int minUpgradeCash
    {
        // Defaults to 1000 until a value is stored.
        get { return PlayerPrefs.GetInt("minUpgradeCash", 1000); }
        set { PlayerPrefs.SetInt("minUpgradeCash", value); }
    }

    public static int carPurchaseCount
    {
        get { return PlayerPrefs.GetInt("carPurchaseCount", 1); }
        set { PlayerPrefs.SetInt("carPurchaseCount", value); }
    }
    public static void SaveGlobalRankOneAchievement()
    {
        PlayerPrefs.SetInt("achGlobalRankOneAchieved", Game.achGlobalRankOneAchieved);
    }

    /// <summary>
    /// Recomputes the total from the per-level keys for 3 areas of 14 missions each, 42 keys in
    /// all, instead of reading totalStars; a level that was never saved adds 0.
    /// </summary>
    public static int LoadTotalStars()
    {
        int TotalStars = 0;

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 14; j++)
            {
                TotalStars += Game.LoadStarValue(i, j);
            }
        }

        return TotalStars;
    }

    public static void SaveVideoAdsCount()
    {
        PlayerPrefs.SetInt("videoAdsCount", videoAdsCount);
    }
}
