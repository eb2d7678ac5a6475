using UnityEngine;

/// <summary>
/// The on-screen stick. Each Update reads the Horizontal and Vertical axes, kept within the unit
/// circle, and moves the knob (child 0) to that offset. While joystickEnabled is false it reads
/// nothing.
/// </summary>
public class JoyStick : MonoBehaviour
{
    public bool joystickEnabled = true;
    Vector2 position;

    void Update()
    {
        position = Vector2.zero;
        if (joystickEnabled)
        {
            position = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
            if (position.magnitude > 1)
            {
                position = position.normalized;
            }
        }
        transform.GetChild(0).localPosition = new Vector3(position.x, position.y, 0);
    }

    public Vector2 GetPosition()
    {
        return position;
    }
}
