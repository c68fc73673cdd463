/*
 * Keeps the game's store page address as one shared static string.
 */
using UnityEngine;

public class StoreVariables {
    public static string gameURL = "https://play.google.com/store/apps/details?id=com.velrinor.carrun";
}
