/*
 * Declares three mouse-axis choices as an enum.
 */
using UnityEngine;

public enum Axes { MouseXandY, MouseX, MouseY }
