/*
 * Moves a networked projectile along its velocity each physics step, on the server only, scaled by
 * moveSpeed.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Bullet : NetworkBehaviour
{
    public Vector3 velocity;

    public float moveSpeed = 10f;

    private void FixedUpdate()
    {
        if (!isServer)
        {
            return;
        }

        transform.position += velocity * Time.deltaTime * moveSpeed;
    }
}
