// Replacement for a third-party touch joystick: written from its one caller, Player_Mobile_Input,
// which hands it a finger by fingerID.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// While touch number fingerID exists, its drag from where it took the joystick sets the
/// Horizontal and Vertical virtual axes, a full axis per m_fRange pixels; otherwise both are 0.
/// </summary>
public class VirtualJoystickRegion : MonoBehaviour
{
    public int fingerID;
    int m_iTakenFinger = -1;
    Vector2 m_Origin;
    float m_fRange = 100f;

    void Update()
    {
        Vector2 drag = Vector2.zero;
        if (fingerID >= 0 && fingerID < Input.touchCount)
        {
            Touch touch = Input.GetTouch(fingerID);
            if (fingerID != m_iTakenFinger || touch.phase == TouchPhase.Began)
            {
                m_iTakenFinger = fingerID;
                m_Origin = touch.position;
            }
            drag = (touch.position - m_Origin) / m_fRange;
        }
        else
        {
            m_iTakenFinger = -1;
        }
        CrossPlatformInputManager.SetAxis("Horizontal", Mathf.Clamp(drag.x, -1f, 1f));
        CrossPlatformInputManager.SetAxis("Vertical", Mathf.Clamp(drag.y, -1f, 1f));
    }
}
