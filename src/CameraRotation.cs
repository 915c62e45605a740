/*
 * Declares six named camera rotation choices as an enum.
 */
using UnityEngine;


public enum CameraRotation
{
	Follow,
	FollowBehind,
	MouseHorizontal,
	MouseHorizontalAndVertical,
	MouseVertical,
	None
};
