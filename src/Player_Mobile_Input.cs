/*
 * Turns mouse and touch input into aiming, firing, skill selection and ownership of the virtual
 * joystick. CheckScreenLinecastUi sorts each pointer as free screen, a UI button or the Move pad.
 * CheckWhatToDo then fires, releases the joystick or claims it by writing the finger id on the
 * object named MobileInput. Only the first two touches are handled. m_bCanShoot stores, per touch
 * index, whether that touch began on free screen, so a touch that began on a button never fires,
 * even after it moves onto free screen.
 */
using UnityEngine;

public class Player_Mobile_Input : MonoBehaviour
{
    private Player_Skills playerSkills;
    private Player_Movement playerMovement;
    private Player_Main playerMain;
    /// <summary>
    /// Highest touch index processed; with 1, touches 0 and 1 are handled, which matches the two
    /// m_bCanShoot slots.
    /// </summary>
    private int m_iMaxTouchCountSupport = 1;
    public bool[] m_bCanShoot = new bool[2];
    /// <summary>
    /// Set when a shooting flag moves to a lower touch slot, so that the Moved or Stationary branch
    /// re-checks it; Update clears it after each moveManager call.
    /// </summary>
    private bool m_bNewTouchId;
    private RaycastHit m_RayHitUi;

    /// <summary>
    /// On free screen, releases the joystick if this finger held it and then fires toward the point
    /// when allowed. On a button it only releases the joystick, and on the Move pad it hands the
    /// joystick to this finger.
    /// </summary>
    private void CheckWhatToDo(Vector3 shootPosition, int touchid, bool CanShoot = false)
    {
        int uiResult = this.CheckScreenLinecastUi(shootPosition);
        if (uiResult == 0)
        {
            if (GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID == touchid)
            {
                GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID = -1;
            }
            // After the release above, the ids can only match when touchid is -1, which no caller
            // passes, so in practice only CanShoot decides.
            if (GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID != touchid && CanShoot)
            {
                this.playerMovement.LookOnMouse(shootPosition);
                this.playerSkills.DeductAndShoot();
            }
        }
        else if (uiResult == 1)
        {
            if (GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID == touchid)
            {
                GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID = -1;
            }
        }
        else if (uiResult == 2)
        {
            GameObject.Find("MobileInput").GetComponent<VirtualJoystickRegion>().fingerID = touchid;
        }
    }

    /// <summary>
    /// Returns 0 for no UI hit, 1 for any Ui-tagged collider other than Move, and 2 for Move. A hit
    /// on a button named 1 to 4 also selects skill 0 to 3, so every call over such a button selects
    /// that skill again.
    /// </summary>
    public int CheckScreenLinecastUi(Vector3 checkPosition)
    {
        int result = 0;
        Debug.DrawLine(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f), checkPosition, Color.red, 10f);
        // The line runs from the screen centre to the pointer using pixel coordinates directly as
        // world positions, so it only finds colliders placed at those coordinates.
        if (Physics.Linecast(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f), checkPosition, out this.m_RayHitUi) && this.m_RayHitUi.transform)
        {
            if (this.m_RayHitUi.transform.tag == "Ui")
            {
                if (this.m_RayHitUi.transform.name == "Move")
                {
                    result = 2;
                }
                else
                {
                    switch (this.m_RayHitUi.transform.name)
                    {
                        case "1":
                            this.playerSkills.SetSkill(0);
                            break;
                        case "2":
                            this.playerSkills.SetSkill(1);
                            break;
                        case "3":
                            this.playerSkills.SetSkill(2);
                            break;
                        case "4":
                            this.playerSkills.SetSkill(3);
                            break;
                    }
                    result = 1;
                }
            }
        }
        return result;
    }

    private void moveManager(int touchId)
    {
        Touch touch = Input.GetTouch(touchId);
        // On a new touch, shooting permission is decided from where the touch starts, unless the
        // slot already allows shooting.
        if (touch.phase == TouchPhase.Began)
        {
            if (!this.m_bCanShoot[touchId])
            {
                if (this.CheckScreenLinecastUi(touch.position) != 0)
                {
                    this.m_bCanShoot[touchId] = false;
                }
                else if (this.CheckScreenLinecastUi(touch.position) == 0)
                {
                    this.m_bCanShoot[touchId] = true;
                }
            }
            // The point passed on lies 2 pixels to the right of the touch.
            this.CheckWhatToDo(touch.position + 2f * Vector2.right, touchId, this.m_bCanShoot[touchId]);
            return;
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (this.m_bNewTouchId)
            {
                if (this.CheckScreenLinecastUi(touch.position) != 0)
                {
                    this.m_bCanShoot[touchId] = false;
                }
                else if (this.CheckScreenLinecastUi(touch.position) == 0)
                {
                    this.m_bCanShoot[touchId] = true;
                }
            }
            this.CheckWhatToDo(touch.position + 2f * Vector2.right, touchId, this.m_bCanShoot[touchId]);
            return;
        }
        // When a touch ends, its slot stops shooting, and a later slot that could shoot passes its
        // flag to the slot below. With two slots, ending touch 0 while touch 1 is shooting leaves
        // slot 0 shooting and slot 1 not.
        if (touch.phase == TouchPhase.Ended)
        {
            this.m_bCanShoot[touchId] = false;
            for (int i = 0; i < this.m_bCanShoot.Length; i++)
            {
                if (this.m_bCanShoot[i] && touchId < i && i - 1 >= 0)
                {
                    this.m_bCanShoot[i] = false;
                    this.m_bCanShoot[i - 1] = true;
                    this.m_bNewTouchId = true;
                }
            }
        }
    }

    private void Start()
    {
        this.playerSkills = GetComponent<Player_Skills>();
        this.playerMovement = GetComponent<Player_Movement>();
        this.playerMain = GetComponent<Player_Main>();
    }

    private void Update()
    {
        // The mouse is only used when no touch is active, and passes finger id -2, which is neither
        // a touch nor the released joystick's -1.
        if (Input.touchCount <= 0 && Input.GetMouseButton(0))
        {
            // The mouse is checked again every frame while held, so it fires only while over free
            // screen.
            bool canShoot = false;
            if (this.CheckScreenLinecastUi(Input.mousePosition) != 0)
            {
                canShoot = false;
            }
            else if (this.CheckScreenLinecastUi(Input.mousePosition) == 0)
            {
                canShoot = true;
            }
            this.CheckWhatToDo(Input.mousePosition, -2, canShoot);
        }
        int touchIndex = 0;
        // Stops at m_iMaxTouchCountSupport, so m_bCanShoot is never indexed past its two slots.
        while (touchIndex < Input.touchCount && touchIndex <= this.m_iMaxTouchCountSupport)
        {
            this.moveManager(touchIndex);
            if (this.m_bNewTouchId)
            {
                this.m_bNewTouchId = false;
            }
            touchIndex++;
        }
    }
}
