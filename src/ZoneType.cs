/*
 * The zone kinds: town, park, beach and park with logs.
 */
using UnityEngine;

public enum ZoneType
{
	TOWN,
	PARK,
	BEACH,
	PARK_LOGS
};
