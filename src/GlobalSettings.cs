/*
 * Static holders for the chosen challenge and game mode, readable from any scene.
 */
using UnityEngine;

public class GlobalSettings {

	public static int CurrentChallange { get; set; }
	public static GameMode CurrentGameMode { get; set; }
}
