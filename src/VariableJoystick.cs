/*
 * Declares no members, so it handles drags and releases exactly as Joystick does.
 */
using UnityEngine;

public class VariableJoystick : Joystick
{
}
