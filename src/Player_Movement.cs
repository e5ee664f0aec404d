/*
 * Moves and rotates the player. Update reads keyboard or virtual-joystick axes and jump input, and
 * FixedUpdate applies them. LookOnMouse turns the body toward a screen point. Jumping depends on
 * two ground flags that JumpSection restores once vertical velocity reads zero. When g_bCanMove is
 * false, which Player_Main sets on death, input is neither read nor applied.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Player_Movement : MonoBehaviour
{
    public int m_iSpeed;
    public int m_iJumpPower;
    private bool m_bJump;
    private bool m_bGrounded;
    private bool m_bCanJump;
    private float m_fHorizontal;
    private float m_fVertical;
    private Rigidbody m_RbThis;
    [SerializeField]
    public Transform m_TmBody;
    private Vector3 m_Vec3Mouse;
    public bool g_bCanMove = true;

    /// <summary>
    /// A non-zero keyboard axis takes priority; otherwise the CrossPlatformInput virtual axis is
    /// used. Pressing E tells the Spawner to start the next round.
    /// </summary>
    private void CheckInput()
    {
        if (Input.GetAxis("Horizontal") != 0f)
        {
            this.m_fHorizontal = Input.GetAxis("Horizontal");
        }
        else
        {
            this.m_fHorizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        }
        if (Input.GetAxis("Vertical") != 0f)
        {
            this.m_fVertical = Input.GetAxis("Vertical");
        }
        else
        {
            this.m_fVertical = CrossPlatformInputManager.GetAxis("Vertical");
        }
        if (Input.GetKey(KeyCode.Space) || Input.GetAxis("Jump") != 0f)
        {
            // Both ground flags are cleared, so holding the key cannot start another jump until
            // JumpSection sees the player land.
            if (this.m_bGrounded || this.m_bCanJump)
            {
                this.m_bJump = true;
                this.m_bGrounded = false;
                this.m_bCanJump = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            GameObject.Find("Spawner").GetComponent<Spawner_Main>().g_bNextRound = true;
        }
    }

    private void FixedUpdate()
    {
        if (!this.g_bCanMove)
        {
            return;
        }
        this.SetMove();
        this.JumpSection();
    }

    public void LookOnMouse(Vector3 mouseposition)
    {
        // Intersects the camera ray with a horizontal plane at the body's height. Slerp clamps t
        // to 1, so a t of 100 snaps the rotation straight to the target.
        Plane plane = new Plane(Vector3.up, this.m_TmBody.position);
        Ray ray = Camera.main.ScreenPointToRay(mouseposition);
        float distance = 0f;
        if (plane.Raycast(ray, out distance))
        {
            Vector3 point = ray.GetPoint(distance);
            Quaternion quaternion = Quaternion.LookRotation(point - transform.position);
            this.m_TmBody.rotation = Quaternion.Slerp(this.m_TmBody.rotation, quaternion, 100f);
            Debug.DrawLine(this.m_TmBody.position, point);
        }
    }

    private void SetMove()
    {
        if (this.m_fHorizontal != 0f || this.m_fVertical != 0f)
        {
            // Moves in local space; inside FixedUpdate, Time.deltaTime returns the fixed step.
            transform.Translate(new Vector3(this.m_fHorizontal, 0f, this.m_fVertical) * Time.deltaTime * this.m_iSpeed);
        }
        if (this.m_bJump)
        {
            // A small upward velocity replaces the current one before the force is added, so
            // velocity.y is non-zero when JumpSection runs straight after in the same step.
            this.m_RbThis.velocity = new Vector3(0f, 0.1f, 0f);
            this.m_bJump = false;
            this.m_RbThis.AddForce(Vector3.up * this.m_iJumpPower);
        }
    }

    private void JumpSection()
    {
        if (!this.m_bGrounded)
        {
            Vector3 velocity = this.m_RbThis.velocity;
            if (velocity.y == 0f)
            {
                this.m_bGrounded = true;
                if (!this.m_bCanJump)
                {
                    this.m_bCanJump = true;
                }
            }
        }
    }

    private void Start()
    {
        this.m_RbThis = GetComponent<Rigidbody>();
    }

    private void Update()
    {
        if (!this.g_bCanMove)
        {
            return;
        }
        this.CheckInput();
    }
}
