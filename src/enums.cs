/*
 * Enums for the game's run states and its menu screens.
 */
using UnityEngine;

public enum GameState
{
	Ready,
	Running,
	Paused,
	GameOver,
	GameLoading,
	Initializing
}

public enum GameScreens {
	Menu,
	Garage,
	StageSelect,
	Setting,
	Store
}
