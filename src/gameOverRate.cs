/*
 * Pairs a game-over comment text with a numeric value.
 */
using UnityEngine;

struct GameOverRate
{
public string body;
public float value;
}
