/*
 * Holds the difficulty and game-state enums, each with explicit numeric values.
 */
using UnityEngine;

public class Enums
{
    public enum Dificulty
    {
        EASY = 0,
        NORMAL = 1,
        HARD = 2,

    }

    public enum GAME_STATE
    {
        MENU=0,
        WAITING_FOR_STARTING=1,
        STARTED=2,
        GAME_OVER = 3
    }
}
