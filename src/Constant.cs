/*
 * Holds one static int, LevelWinValue, starting at zero and shared app-wide.
 */
using UnityEngine;

public static class Constant
{
    public static int LevelWinValue = 0;

}
