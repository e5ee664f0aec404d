/*
 * On the owning client, reads WASD into a unit direction and moves the transform each physics
 * step. Space asks the server to spawn a bullet.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Player : NetworkBehaviour
{
    public GameObject bulletPrefab;

    public float moveSpeed = 3f;

    private Vector3 _velocity;

    /// <summary>
    /// Runs on the server. The bullet takes the player's current facing as its direction and is
    /// replicated to clients by Spawn.
    /// </summary>
    [Command]
    public void Cmd_Shoot()
    {
        var bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
        var script = bullet.GetComponent<Bullet>();
        script.velocity = transform.forward;

        // The server-side instance is destroyed two seconds after the shot.
        Destroy(bullet, 2f);

        NetworkServer.Spawn(bullet);
    }


    public override void OnStartLocalPlayer()
    {
        base.OnStartLocalPlayer();
    }

    // Update is called once per frame
    private void Update()
    {
        if (!isLocalPlayer)
        {
            return;
        }

        // Reset every frame, so releasing all keys stops the player.
        _velocity = Vector3.zero;

        if (Input.GetKey(KeyCode.W))
        {
            _velocity.z += 1;
        }
        if (Input.GetKey(KeyCode.S))
        {
            _velocity.z -= 1;
        }
        if (Input.GetKey(KeyCode.A))
        {
            _velocity.x -= 1;
        }
        if (Input.GetKey(KeyCode.D))
        {
            _velocity.x += 1;
        }
        // Keeps diagonals from moving faster: W plus D gives (1, 0, 1), which becomes about
        // (0.707, 0, 0.707).
        _velocity.Normalize();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Cmd_Shoot();
        }
    }

    private void FixedUpdate()
    {
        if (!isLocalPlayer)
        {
            return;
        }
        transform.position += _velocity * Time.deltaTime * moveSpeed;
    }
}
