/*
 * Defines states for general enemy behaviour and for the octopus.
 */
using UnityEngine;


public enum State 
{
	Stand = 0,
	Patrol = 1,
	Follow = 2,
	Attack = 3,
	Die = 4
}

public enum OctoState
{

	Wait = 0,
	Attack = 1,
	Block = 2,
	Die = 3
}
