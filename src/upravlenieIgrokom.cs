/*
 * Moves the player on a side-on plane with a CharacterController. It handles walking, jumping with
 * gravity integrated by hand, crouching, a short dash, wall sliding and wall jumps, ledge hanging,
 * ladders, doors and picking up a box. Collision and trigger callbacks store what the player is
 * touching, and Update reads those references each frame to pick the movement mode and set
 * Animator parameters. Input comes from the keyboard, or from on-screen buttons and an externally
 * set move vector when mobile control is on. The tower script reads ugolpovorota and
 * playerVelocity and disables the controller during a turn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class upravlenieIgrokom : MonoBehaviour
{
    private CharacterController controller;
    public Vector3 playerVelocity;
    public bool groundedPlayer;
    public float playerSpeed = 4.0f;
    public float jumpHeight = 1.5f;
    public float jumpOtSteni = 3;
    private Animator animator;
    public Vector3 move;

    public float gravityValue = -9.81f;

    public GameObject kasanieObekta;
    public GameObject kasaniesteni;
    public GameObject kasanieKrayPlatform;
    public bool prigokotstenisdelanvpravo, prigokotstenisdelanvlevo;
    public GameObject ugolpovorota;
    public float kudasmotrit;
    public dverscript dver;
    public string vibranayAnimaciy;
    public Rigidbody rigib;
    public GameObject bashny;

    public int rivok;
    public bool vzylYshik;
    public bool vkluchenoMobilnoeUpravlenie;

    public GameObject prigokButton;
    public GameObject VzaimodeistvieButton;
    public GameObject iconBashny;

    private void Awake()
    {
        rigib = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        animator.SetBool("grounded", true);
        controller = gameObject.GetComponent<CharacterController>();
        // When the tower's perekluchiPlatform reports comp as false, mobile control is enabled and
        // Update stops reading the keyboard axes into move.
        if (!bashny.GetComponent<perekluchiPlatform>().comp)
        {
            vkluchenoMobilnoeUpravlenie = true;
        }

    }

    /// <summary>
    /// Plays a state only if it differs from the last one requested. Update clears vibranayAnimaciy
    /// when the player starts falling, so the same state can be played again afterwards.
    /// </summary>
    public void animaciyPricel(string animaciy)
    {
        if (vibranayAnimaciy == animaciy)
        {
            return;
        }
        animator.Play(animaciy);
        vibranayAnimaciy = animaciy;
    }
    /// <summary>
    /// Three 1-unit upward rays, at the centre and 0.2 either side, decide whether there is room to
    /// stand up from a crouch.
    /// </summary>
    public bool proverkaKrishi()
    {
        return Physics.Raycast(transform.position, Vector3.up, 1f);
    }
    public bool proverkaKrishi2()
    {
        return Physics.Raycast(new Vector3(transform.position.x - 0.2f,transform.position.y,transform.position.z), Vector3.up, 1f);//нахонноий левый 
    }
    public bool proverkaKrishi3()
    {
        return Physics.Raycast(new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z), Vector3.up, 1f);//нахонноий правый 
    }


    public void prigok()
    {
        if (groundedPlayer && !animator.GetBool("sitdown") && !vzylYshik)
        {

            transform.position = new Vector3(transform.position.x, transform.position.y, -2.3f);
            gravityValue = -9.81f;
            animator.SetBool("grounded", false);
            // Gives an upward speed of sqrt(h * -3 * g); with h = 1.5 and g = -9.81 that is about
            // 6.64.
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);

        }
    }
        public void OnCollisionStay(Collision kasaetsy)
    {
        if (kasaetsy.gameObject.tag == "stena")
        {
            kasaniesteni = kasaetsy.gameObject;

            // Touching a wall lowers gravity to -2, so the player slides down slowly, and turns
            // them to face the wall.
            gravityValue = -2;
            animator.SetBool("kasanie", true);
            if (kasaniesteni.transform.position.x < transform.position.x)
            {
                kudasmotrit = -1;
            }
            if (kasaniesteni.transform.position.x > transform.position.x)
            {
                kudasmotrit = 1;
            }
        }
        if (kasaetsy.gameObject.tag == "ugolplatform" )
        {
            // The controller and rigidbody are switched off around the snap to 0.3 below the ledge
            // and switched back on afterwards. From then on, Update holds the player in place
            // through kasanieKrayPlatform.
            controller.enabled = false;
            rigib.isKinematic = true;
            rigib.useGravity = false;

            kasanieKrayPlatform = kasaetsy.gameObject;
            transform.position = new Vector3(transform.position.x, kasanieKrayPlatform.transform.position.y - 0.3f, transform.position.z);

            playerVelocity.y = 0;


            animator.SetBool("krayPlatform", true);

            if (kasanieKrayPlatform.transform.position.x < transform.position.x)
            {
                kudasmotrit = -1;
            }
            if (kasanieKrayPlatform.transform.position.x > transform.position.x)
            {
                kudasmotrit = 1;
            }

            controller.enabled = true;
            rigib.isKinematic = false;
            rigib.useGravity = true;


        }
    }

    public void OnCollisionEnter(Collision zadelstenu)
    {
        if (zadelstenu.gameObject.tag == "stena")
        {
            playerVelocity.y = 0;
        }
    }
    public void OnCollisionExit(Collision nekasaetsy)
    {
        // Leaving any collision clears the wall reference. Normal gravity returns unless the
        // player is hanging on a ledge.
        kasaniesteni = null;
        if (!animator.GetBool("krayPlatform"))
        {
            gravityValue = -9.81f;
        }
        if (nekasaetsy.gameObject.tag == "stena")
        {
            animator.SetBool("kasanie", false);

        }
    }
    public void OnTriggerExit(Collider vihodizkasaniy)
    {
        if (kasanieObekta && vihodizkasaniy.gameObject == kasanieObekta)
        {
            // Leaving the ladder trigger gives a small upward push of sqrt(15), about 3.87.
            playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -1);
            kasanieObekta = null;
            animator.SetBool("kasanielest", false);
        }
    }
    public void OnTriggerStay(Collider kasanie)
    {
        if (kasanie.name == "ugolPovorota")
        {
            // The corner is never cleared here; Update drops it once the player is more than 1
            // unit away in x.
            ugolpovorota = kasanie.gameObject;
        }
        if (kasanie.name == "dver")
        {
            if (Input.GetKey(KeyCode.E) || VzaimodeistvieButton.GetComponent<proverkaNagatiyLestnica>().isDown)
            {
                dver = kasanie.GetComponent<dverscript>();
                // The door coroutine is started on every physics step while E or the interact
                // button is held.
                StartCoroutine(dver.otcritieDveri());
            }
        }
        if (kasanie.gameObject.name == "lestnica" && !animator.GetBool("sitdown"))
        {
            if (Input.GetKey(KeyCode.E) || VzaimodeistvieButton.GetComponent<proverkaNagatiyLestnica>().isDown)
            {
                // Snaps the player to the ladder's x and lifts them 0.05. The rigidbody is then
                // made kinematic, and kasanieObekta switches Update into climbing mode.
                transform.position = new Vector3(kasanie.transform.position.x, transform.position.y + 0.05f, transform.position.z);
                rigib.isKinematic = true;
                rigib.useGravity = false;

                kasanieObekta = kasanie.gameObject;
                animator.SetBool("kasanielest", true);
            }
        }
        if (kasanie.name == "yshik")
        {
            if (Input.GetKey(KeyCode.E) || VzaimodeistvieButton.GetComponent<proverkaNagatiyLestnica>().isDown)
            {
                // A box can be picked up only while grounded; the box object is destroyed and
                // vzylYshik switches to the carrying animation and blocks jumping.
                if (groundedPlayer)
                {
                    vzylYshik = true;
                    Destroy(kasanie.gameObject);
                }
            }
        }
    }
    public void konecBroska()
    {
        animator.SetBool("brosokvpered", false);

    }

    void Update()
    {
        if (ugolpovorota)
        {
            iconBashny.GetComponent<MeshRenderer>().enabled = true;
            // The tower icon is shown and spun at 150 degrees per second while a corner is in
            // reach.
            iconBashny.transform.Rotate(0, 0, 150 * Time.deltaTime);
        }
        else
        {
            iconBashny.GetComponent<MeshRenderer>().enabled = false;
        }
            if (rigib.velocity.magnitude > jumpHeight * 2)
        {
            // Caps the rigidbody speed at twice jumpHeight, which is 3 with the default value.
            rigib.velocity = rigib.velocity.normalized * jumpHeight * 2;
        }
        if (ugolpovorota && Mathf.Abs(ugolpovorota.transform.position.x - transform.position.x) > 1)
        {
            ugolpovorota = null;
        }

        groundedPlayer = controller.isGrounded;
        // Falling faster than 0.5 hands the body back to dynamic physics, unless the player is at
        // a corner.
        if (!groundedPlayer && playerVelocity.y < -0.5f && !ugolpovorota)
        {
            rigib.isKinematic = false;
            rigib.useGravity = true;

            animator.SetBool("grounded", false);
            vibranayAnimaciy = null;
        }
        // Landing resets the dash counter, clears the ledge state, makes the body kinematic and
        // stops the fall.
        if (groundedPlayer && playerVelocity.y < 0)
        {
            rivok = 0;
            animator.SetBool("krayPlatform", false);
            rigib.isKinematic = true;
            rigib.useGravity = false;

            playerVelocity.y = 0f;
            animator.SetBool("grounded", true);
        }

        if ((controller.collisionFlags & CollisionFlags.Above) != 0)
        {
            playerVelocity.y = 0;
        }
        if (!vkluchenoMobilnoeUpravlenie)
        {
            move = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

        }


        // While on a ledge, gravity is zero and horizontal input is ignored.
        if (kasanieKrayPlatform)
        {
            gravityValue = 0;
            move.x = 0;

        }
        if (move.x != 0 && kasanieObekta == null && kasanieKrayPlatform == null && !vzylYshik)
        {
            // The blend parameter is |move.x| / playerSpeed. Facing follows the sign of move.x
            // through transform.right below.
            animator.SetFloat("velocityX", Mathf.Abs(move.x) / playerSpeed);
            kudasmotrit = move.x;
        }
        if (move.x != 0 && kasanieObekta == null && kasanieKrayPlatform == null && vzylYshik)
        {
            animator.SetFloat("velocityXIdetYshik", Mathf.Abs(move.x) / playerSpeed);
            kudasmotrit = move.x;
        }


        if (vzylYshik)
        {

            animaciyPricel("podnimaetYshik");
        }


        transform.right = new Vector3(kudasmotrit, 0, 0);
        if (move.x == 0)
        {
            animator.SetFloat("velocityX", 0);

        }

        if (move.y != 0 && kasanieObekta)
        {
            animator.SetFloat("velocityY", Mathf.Abs(move.y) / playerSpeed);
        }
        if (move.y == 0)
        {
            animator.SetFloat("velocityY", 0);

        }
        if (groundedPlayer)
        {
            // Crouching shrinks the controller from 2.8 to 1.8 and moves its centre down. The
            // local position is saved and restored so the resize does not shift the player.
            if (Input.GetKey(KeyCode.S) && move.y < 0 && !animator.GetBool("sitdown") && vibranayAnimaciy != "polzetPoLestnice")
            {
                Vector3 oldpoloz = transform.localPosition;
                controller.height = 1.8f;
                controller.center = new Vector3(0, -0.4f, 0);
                animator.SetBool("sitdown", true);
                animaciyPricel("prisel");
                transform.localPosition = oldpoloz;
            }



            if (move.y == 0 && animator.GetBool("sitdown") && !proverkaKrishi() && !proverkaKrishi2() && !proverkaKrishi3())
            {
                Vector3 oldpoloz = transform.localPosition;
                controller.height = 2.8f;
                controller.center = new Vector3(0, 0.08f, 0);
                animator.SetBool("sitdown", false);

                animaciyPricel("vstaet");
                transform.localPosition = oldpoloz;
            }

        }
        // The dash adds double-speed movement on top of normal walking for at most 21 frames
        // (rivok 0 to 20). It is not available next to a wall, and it recharges on landing.
        if (!kasaniesteni && rivok <= 20 && move.x != 0 && Input.GetKey(KeyCode.LeftShift))
        {
            animator.SetBool("brosokvpered", true);
            controller.Move(new Vector3(move.x, 0, 0) * Time.deltaTime * playerSpeed * 2);
            rivok = rivok + 1;
        }

        if (animator.GetBool("sitdown"))
        {
            move.y = 0;
        }
        // A crouched controller (height under 2) walks at 2; otherwise the speed is 4.
        if (controller.height < 2)
        {
            playerSpeed = 2;
        }
        else
        {
            playerSpeed = 4;
        }
        if (controller.enabled && kasanieObekta == null)
        {
            controller.Move(new Vector3(move.x, 0, 0) * Time.deltaTime * playerSpeed);

        }
        if (Input.GetButton("Jump") || prigokButton.GetComponent<proverkaNagatiy>().isDown)
        {

            // Repeats prigok while the jump key or button is held.
            if (groundedPlayer && !animator.GetBool("sitdown") && !vzylYshik)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, -2.3f);
                gravityValue = -9.81f;
                animator.SetBool("grounded", false);
                playerVelocity.y += Mathf.Sqrt(jumpHeight * -3.0f * gravityValue);

            }
        }
        if (Input.GetButtonDown("Jump") && kasaniesteni)
        {
            if (kasaniesteni.transform.position.x < transform.position.x)
            {
                prigokotstenisdelanvpravo = true;
                // Wall jump away from the wall with both components equal to sqrt(30), about 5.48.
                playerVelocity.x = Mathf.Sqrt(jumpHeight * -10.0f * -2);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -2);

            }
            if (kasaniesteni.transform.position.x > transform.position.x)
            {
                prigokotstenisdelanvlevo = true;
                prigokotstenisdelanvpravo = false;
                playerVelocity.x = -Mathf.Sqrt(jumpHeight * -10.0f * -2);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -2);

            }
            gravityValue = -9.81f;
            animator.SetBool("grounded", false);
            animator.SetBool("krayPlatform", false);
        }


        if (Input.GetButtonDown("Jump") && kasanieKrayPlatform)
        {
            if (kasanieKrayPlatform.transform.position.x < transform.position.x)
            {
                prigokotstenisdelanvpravo = true;
                // A ledge jump has a weaker sideways push of sqrt(15), about 3.87, and the same
                // upward 5.48. It also releases the ledge.
                playerVelocity.x = Mathf.Sqrt(jumpHeight * -10.0f * -1);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -2);

            }
            if (kasanieKrayPlatform.transform.position.x > transform.position.x)
            {
                prigokotstenisdelanvlevo = true;
                prigokotstenisdelanvpravo = false;
                playerVelocity.x = -Mathf.Sqrt(jumpHeight * -10.0f * -1);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -2);

            }
            animator.SetBool("krayPlatform", false);
            kasanieKrayPlatform = null;

            gravityValue = -9.81f;

        }




        if (prigokotstenisdelanvpravo)
        {
            prigokotstenisdelanvlevo = false;
            // Sideways jump speed decays by |gravityValue| per second. At g = -9.81, 5.48 falls
            // under 1 in about 0.46 s; it is then zeroed and both flags are cleared, so horizontal
            // velocity exists only during this push.
            playerVelocity.x += gravityValue * Time.deltaTime;
        }
        if (prigokotstenisdelanvlevo)
        {
            prigokotstenisdelanvpravo = false;
            playerVelocity.x += -gravityValue * Time.deltaTime;
        }
        if (playerVelocity.x < 1 && playerVelocity.x > -1)
        {
            prigokotstenisdelanvpravo = false;
            prigokotstenisdelanvlevo = false;
            playerVelocity.x = 0;
        }
        if (!prigokotstenisdelanvlevo && !prigokotstenisdelanvpravo)
        {
            playerVelocity.x = 0;
        }


        // On a ladder, vertical velocity stays zero and move.y climbs at playerSpeed while x stays
        // locked to the ladder.
        if (kasanieObekta)
        {
            playerVelocity.y = 0;


            if (move.y != 0)
            {

                controller.Move(new Vector3(0, move.y, 0) * Time.deltaTime * playerSpeed);
                transform.position = new Vector3(kasanieObekta.transform.position.x, transform.position.y, transform.position.z);
            }

            if (kasanieObekta && Input.GetButtonDown("Jump"))
            {
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10.0f * -1);
                kasanieObekta = null;
                animaciyPricel("stoit");
                animator.SetBool("kasanielest", false);
                rigib.isKinematic = false;
                rigib.useGravity = true;
            }
            // Moving down, or standing still, while grounded ends the climb.
            if (move.y <= 0 && groundedPlayer)
            {
                move.y = 0;
                kasanieObekta = null;
                animator.SetBool("kasanielest", false);
                animaciyPricel("stoit");
            }
        }
        if (Input.GetKey(KeyCode.S) && groundedPlayer)
        {
            playerVelocity.y = 0;
        }

        // Gravity is integrated and applied only off ladders and ledges, and only while the
        // controller is enabled, which the tower turn switches off.
        if (kasanieObekta == null && !kasanieKrayPlatform)
        {
            playerVelocity.y += gravityValue * Time.deltaTime;
            if (controller.enabled)
            {
                controller.Move(playerVelocity * Time.deltaTime);
            }
        }




    }
}
