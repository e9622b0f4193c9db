/*
 * Every frame, it resizes the assigned joystick GUITexture's inset to match the current screen
 * size.
 */
using UnityEngine;

public class joystickbg : MonoBehaviour
{
public GUITexture joystick;

private void Start()
{
}

private void Update()
{
// Width and height both come from Screen.width, so the inset stays square; a 1920-pixel-wide
// screen gives about 416.5 pixels.
this.joystick.pixelInset = new Rect(-Screen.width / 9.92f, -Screen.height / 6.691f, Screen.width / 4.61f, Screen.width / 4.61f);
}
}
