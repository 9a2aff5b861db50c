/*
 * Declares the game modes, Rush and Survival.
 */
using UnityEngine;

public enum GameMode
{
    Rush,
    Survival,
}
