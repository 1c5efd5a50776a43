/*
 * Serializable record of level number, player name and remaining time.
 */
using UnityEngine;

[System.Serializable]
public class MyBinaryFormatterReady
{
    public int LevelNumber;
    public string PlayerName;
    public float TimeLeft;
}
