/*
 * Drives a CharacterController from an on-screen joystick: each frame it turns the player, pushes
 * it forward or back, applies a jump and its own gravity, and picks the running or idle clip on
 * the separate PlayerObject. Each frame it also wakes animals tagged Enemy that come near,
 * enabling their WayPath and a run clip, and sends every listed animal back to idle once none are
 * near. Time.timeScale is shared state: the water raycast lowers it to 0.9, the obstacle raycast
 * sets it to 1, and Update ramps it back up. Start must run first, because it caches the joystick,
 * controller and layer mask.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerScript : MonoBehaviour
{
    public float speed = 5f;
    public GameObject moveJoystickObject;
    JoyStick moveJoystick;
    public GameObject PlayerObject;
    float finalSpeed;
    private CharacterController character;
    private Vector3 velocity;
    private float distance;
    public float jumpSpeed = 1f;
    private bool canJump = true;
    /// <summary>
    /// Only y is used. It is the vertical speed that jumps set and gravity in Update lowers, and a
    /// value at or below zero means the player is not rising.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// A bit mask, not a layer index. Start shifts 1 by the index of Running_Layer so OverlapSphere
    /// only sees that layer.
    /// </summary>
    private int enemyLayer;
    public GameObject[] List_of_Animals;
    GameObject SmoothTarget;
    bool Is_Idle_State;

    void Start()
    {
        moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
        character = GetComponent<CharacterController>();
        enemyLayer = 1 << LayerMask.NameToLayer("Running_Layer");
        // Takes the third child, so the player needs at least three children or GetChild throws.
        SmoothTarget = transform.GetChild(2).gameObject;
    }
    public void JumbButton_OnClick()
    {
        // Works only while the joystick reports itself enabled. Neither this nor the Jump button
        // in Update checks for ground, so each press sets the vertical speed back to jumpSpeed.
        if (moveJoystick.joystickEnabled == true)
        {
            moveDirection.y = jumpSpeed;
            PlayerObject.GetComponent<Animation>().CrossFade("WLObjMonkey_Running");
        }
    }
    void Update()
    {
        // The sphere of radius 30 gathers candidates, and only those closer than 20 are woken. An
        // animal 25 units away keeps whatever state it had, because the idle branch runs only when
        // the sphere finds nothing at all.
        Collider[] hitColliders = Physics.OverlapSphere(PlayerObject.transform.position, 30, enemyLayer);

        if (hitColliders.Length > 0)
        {
            for (int i = 0; i < hitColliders.Length; i++)
            {
                float dist = Vector3.Distance(hitColliders[i].gameObject.transform.position, PlayerObject.transform.position);
                if (dist < 20)
                {
                    if (hitColliders[i].gameObject.tag == "Enemy")
                    {
                        // Animals are matched by GameObject name. Only ZEBRA uses the galop clip,
                        // and any other name is left untouched.
                        switch (hitColliders[i].gameObject.name)
                        {
                            case "HIPPOPOTAMUS":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "STAG":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "GOAT":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "COW":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "SHEEP":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "FOX":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("run");
                                break;
                            case "ZEBRA":
                                hitColliders[i].gameObject.GetComponent<WayPath>().enabled = true;
                                hitColliders[i].gameObject.GetComponent<Animation>().Play("galop");
                                break;
                        }
                    }
                }
            }
        }
        else
        {
            // Every active listed animal has its WayPath disabled whatever its tag, but only
            // Enemy-tagged ones with a known name get an idle clip.
            for (int i = 0; i < List_of_Animals.Length; i++)
            {
                if (List_of_Animals[i].gameObject.activeInHierarchy == true)
                {
                    List_of_Animals[i].gameObject.GetComponent<WayPath>().enabled = false;
                    if (List_of_Animals[i].gameObject.tag == "Enemy")
                    {
                        switch (List_of_Animals[i].gameObject.name)
                        {
                            case "HIPPOPOTAMUS":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle2");
                                break;
                            case "STAG":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle1");
                                break;
                            case "GOAT":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("angry1");
                                break;
                            case "COW":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle1");
                                break;
                            case "SHEEP":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle1");
                                break;
                            case "FOX":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle2");
                                break;
                            case "ZEBRA":
                                List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idleLookAround");
                                break;
                        }
                    }
                }
            }
        }

        // Speed scales by the larger axis magnitude. With speed 5 and a position of (0.3, -0.8),
        // finalSpeed is 5 × 0.8 = 4.
        Vector2 pos = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
        finalSpeed = speed * (pos.x > pos.y ? pos.x : pos.y);

        // Recovers from the water slowdown. From 0.9 it goes to 0.93, 0.96, 0.99, then 1.02
        // clamped to 1, which takes four frames.
        if (Time.timeScale < 1)
        {
            Time.timeScale += .03f;
            if (Time.timeScale > 1)
            {
                Time.timeScale = 1;
            }
        }
        Vector3 forward = transform.TransformDirection(Vector3.forward);

        // Direction comes only from the sign of y, so sideways input (1, 0) still moves forward at
        // full speed while turning.
        if (moveJoystick.GetPosition().y < 0)
        {
            character.SimpleMove(forward * -finalSpeed);
        }
        else
        {
            character.SimpleMove(forward * finalSpeed);
        }
        // Turns by the joystick x value in degrees per frame, not scaled by deltaTime.
        transform.Rotate(0, moveJoystick.GetPosition().x, 0);
        if (Input.GetButtonDown("Jump"))
        {
            moveDirection.y = jumpSpeed;
            PlayerObject.GetComponent<Animation>().CrossFade("WLObjMonkey_Running");
        }
        // Gravity is 13 units/s². A jumpSpeed of 1 is used up after about 1/13 s, and from then on
        // y stays negative until the next jump.
        moveDirection.y -= 13f * Time.deltaTime;
        character.Move(moveDirection * Time.deltaTime);

        // With the next block, any non-zero y plays running while the player is not rising, and
        // exactly zero plays idle. While rising, the clip set by the jump keeps playing.
        if (Mathf.Abs(moveJoystick.GetPosition().y)>0)
        {
            if (Mathf.Abs(moveJoystick.GetPosition().y) < .5f)
            {
                if (moveDirection.y <= 0)
                {
                    PlayerObject.GetComponent<Animation>().CrossFade("WLObjMonkey_Running");
                }

            }
        }

        if (Mathf.Abs(moveJoystick.GetPosition().y) >= .5f)
        {
            if (moveDirection.y <= 0)
            {
                PlayerObject.GetComponent<Animation>().CrossFade("WLObjMonkey_Running");
            }
        }
        else if (moveJoystick.GetPosition().y == 0)
        {
            if (moveDirection.y <= 0)
            {
                PlayerObject.GetComponent<Animation>().CrossFade("WLObjMonkey_Idle");
            }
        }
    }
    /// <summary>
    /// Both raycast methods share this field, so each call overwrites the other's last hit.
    /// </summary>
    RaycastHit hit;
    public bool CheckRaycasting()
    {

        Vector3 origin = new Vector3(transform.position.x, transform.position.y + .2f, transform.position.z);
        Debug.DrawRay(origin, transform.forward * 6, Color.red);
        // Casts 6 units ahead from 0.2 above the pivot. Only a Hurdle or Enemy tag counts, and any
        // other hit or no hit returns false.
        if (Physics.Raycast(origin, transform.TransformDirection(Vector3.forward), out hit, 6))
        {
            if (hit.transform.tag == "Hurdle" || hit.transform.tag == "Enemy")
            {
                PlayerObject.GetComponent<Animation>().Play("attack");
                // Cancels any water slowdown at once instead of waiting for Update's ramp.
                Time.timeScale = 1;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    public bool RayCastWater_Colision()
    {
        // Starts 0.45 above the pivot and reaches 2.5 down, so it finds surfaces up to 2.05 below
        // the pivot.
        Vector3 origin = new Vector3(transform.position.x, transform.position.y + .45f, transform.position.z);

        if (Physics.Raycast(origin, transform.TransformDirection(Vector3.down), out hit, 2.5f))
        {
            if (hit.transform.tag == "water")
            {
                // Update climbs back to 1 within four frames, so the slowdown lasts only while
                // this keeps being called and keeps hitting water.
                Time.timeScale = .9f;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

}
