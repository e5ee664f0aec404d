/*
 * Tests every active touch against a given collider or GUITexture and branches on the phase of
 * each touch that hits it. The public methods loop over the active touches and pass each one to
 * the matching private check.
 */
using UnityEngine;

public class TouchBehaviour : MonoBehaviour
{
    private void touchLogicCollider(Touch touch, Collider collider)
    {
        // touch.position becomes a Vector3 with z 0, so ScreenToWorldPoint returns a point at zero
        // distance from the camera, and the 0.1 radius sphere starts there.
        RaycastHit raycastHit;
        // The sphere is cast from the world point under the touch along the camera's ray through it.
        Physics.SphereCast(Camera.main.ScreenToWorldPoint(touch.position), 0.1f, Camera.main.ScreenPointToRay(touch.position).direction, out raycastHit);
        // When the cast hits nothing, raycastHit keeps its default value and its collider is null.
        if (collider == raycastHit.collider)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    {
                        break;
                    }
                case TouchPhase.Moved:
                    {
                        break;
                    }
                case TouchPhase.Stationary:
                    {
                        break;
                    }
                case TouchPhase.Ended:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// HitTest takes the touch's screen position directly, so no camera is involved.
    /// </summary>
    private void touchLogicGui(Touch touch, GUITexture guiTexture)
    {
        if (guiTexture.HitTest(touch.position))
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    {
                        break;
                    }
                case TouchPhase.Moved:
                    {
                        break;
                    }
                case TouchPhase.Stationary:
                    {
                        break;
                    }
                case TouchPhase.Ended:
                    {
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Does nothing when there are no touches; otherwise it checks each touch, so several fingers
    /// on one collider are each handled.
    /// </summary>
    public void TouchInputCollider(Collider collider)
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                this.touchLogicCollider(Input.GetTouch(i), collider);
            }
        }
    }

    /// <summary>
    /// Checks every active touch against the texture, the same way TouchInputCollider does for a
    /// collider.
    /// </summary>
    public void TouchInputGui(GUITexture guiTexture)
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                this.touchLogicGui(Input.GetTouch(i), guiTexture);
            }
        }
    }
}
