/*
 * Scene component exposing an inspector-assigned prefab array through a static instance.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour 
{
    public static GamePrefabs instance;
    public GameObject[] prefabs;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
}
