/*
 * Names the character's state strings for the States base and tests whether the current state is
 * PLAYING.
 */
using UnityEngine;

public class CharacterStates : States
{
	public const string ENTRANCE = "ENTRANCE";

	public const string AWAITING_START_TAP = "AWAITING_START_TAP";

	public const string PLAYING = "PLAYING";

	public const string DYING = "DYING";

	public const string EXITING = "EXITING";

	public bool isPlaying()
	{
		return _state == "PLAYING";
	}
}
