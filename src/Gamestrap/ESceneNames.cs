/*
 * Lists scene names; the trailing comments give each one's position, 0 to 2.
 */
using UnityEngine;

namespace Gamestrap
{
    public enum ESceneNames
    {
        MainMenu,           //0
        Levels,             //1
        Gameplay,           //2
    }
}
