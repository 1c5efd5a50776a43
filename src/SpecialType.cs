/*
 * The three special ability kinds: slow down, jump and bubble.
 */
using UnityEngine;

public enum SpecialType
{
	SLOW_DOWN,
	JUMP,
	BUBBLE,
};
