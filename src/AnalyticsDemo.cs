/*
 * Sends Unity Analytics events from one persistent object: Create builds that object on first call
 * and keeps it across scene loads, and Start then reports a parameterless "gameStart" event. The
 * other methods each turn a game moment into a custom event, some reading mission, health and car
 * state from other singletons, while TransactionResult forwards purchases to
 * Analytics.Transaction.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Stores;

public class AnalyticsDemo : MonoBehaviour
{
    /// <summary>
    /// Set only by Create; a copy added to a scene by other means does not assign it.
    /// </summary>
    public static AnalyticsDemo instance;

    /// <summary>
    /// Repeated calls return the same object, so the "gameStart" event from Start is sent once per
    /// created instance.
    /// </summary>
    public static AnalyticsDemo Create()
    {
        if (instance == null)
        {
            // Create container object
            GameObject containerObject = new GameObject();
            instance = containerObject.AddComponent<AnalyticsDemo>();

            // Name and persist
            instance.name = "AnalyticsDemo";
            DontDestroyOnLoad(instance.gameObject);
        }

        // Return instance
        return instance;
    }

    // TESTING FUNCTIONS:

    void Start()
    {
        InitAnalytics();
    }

    public void InitAnalytics()
    {
        SendAnalyticsResult("gameStart");
    }

    /// <summary>
    /// Reports a "gameOver" event whose four parameters are fixed local values, not read from game
    /// state.
    /// </summary>
    public void Btn4()
    {
        int forestsCleared = 2;
        int levelsCleared = 15;
        int avatarID = 2;
        string monkeyName = "mrMonkeySanta";

        var result = new Dictionary<string, object>()
            {
                { "forestCleared", forestsCleared },
                { "levelCleared", levelsCleared },
                { "avatarID", avatarID },
                { "monkeyName", monkeyName },
            };

        Analytics.CustomEvent("gameOver", result);
    }

    public void MissionsAnalytic(string missionResult)
    {
        // currentStage and currentMission are zero-based, so stage 0 and mission 2 are reported as
        // World 1, Mission 3.
        int worldIndex = LevelsMissionManager.instance.currentStage + 1;
        int missionIndex = LevelsMissionManager.instance.currentMission + 1;

        var result = new Dictionary<string, object>()
        {
            { "World", worldIndex },
            { "Mission", missionIndex },
        };
        Analytics.CustomEvent(missionResult, result);
    }

    public void MissionOverAnalytic(string missionResult)
    {
        int worldIndex = LevelsMissionManager.instance.currentStage + 1;
        int missionIndex = LevelsMissionManager.instance.currentMission + 1;
        var playerHealth = DamageReceiver.instance.healthBar.value * 100;
        var playTime = GameTimer.instance.timerText.text;
        string missionLabel = string.Format("{0} : World {1} Mission {2}", 
            missionResult, worldIndex, missionIndex);

        // Two parameterless events go out: one named by the mission result, then one named by the
        // car in use.
        SendAnalyticsResult(missionResult);

        int carIndex = Game.currentCarIndex;
        // carSequenceIndex holds one-based car numbers, so subtracting 1 turns it into an index
        // into velriNorCars; for car index 0 the entry is 7, giving element 6.
        int currentCar = GameVariables.carSequenceIndex[carIndex] - 1;
        // velriNorCars must hold at least as many entries as the largest value in
        // carSequenceIndex, 14, or this lookup throws.
        var carName = VelriNorCarSettings.instance.velriNorCars[currentCar].carName;

        SendAnalyticsResult(carName);
    }

    public void LeaderboardAnalytic(string scoreBoardType, int score)
    {
        // The score goes out under the key "Time (s)", and the event takes its name from the board
        // type.
        var result = new Dictionary<string, object>()
        {
            { "Time (s)", score }
        };
        Analytics.CustomEvent(scoreBoardType, result);
    }

    public void CarUnlockAnalytic(string carName)
    {
        var result = new Dictionary<string, object>()
        {
            { "Car : ", carName }
        };
        Analytics.CustomEvent("Car_Unlocked", result);
    }

    /// <summary>
    /// Tracks a transaction.
    /// </summary>
    /// <param name="receipt">Optional receipt that is associated with the monetary transaction.</param>
    /// <param name="signature">Optional signature to verify the validity of the receipt against backend server.</param>
    public void TransactionResult(string productID, decimal amount, string currency, string receipt = null, string signature = null)
    {
        // Receipt and signature pass through unchanged, and are null when the caller omits them.
        Analytics.Transaction(productID, amount, currency, receipt, signature);
    }

    internal void SendAnalyticsResult(string message)
    {
        // A null parameter dictionary sends the event with its name only.
        Analytics.CustomEvent(message, null);
    }
}
