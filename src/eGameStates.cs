using UnityEngine;

// Game states at which an ad slot can be shown.
public enum eGameStates
{
	MAINMENU,
	GAMEOVER
}
