/*
 * Moves a side-view player with a CharacterController each frame. Horizontal input drives walking,
 * and a hand-integrated playerVelocity carries jumps, gravity, and wall or ledge jumps. Collision
 * and trigger callbacks record what the player touches: a wall (kasaniesteni), a ledge
 * (kasanieKrayPlatform), a ladder (kasanieObekta) or a turn marker (ugolpovorota). Update reads
 * those fields to choose the movement rules. Animator booleans such as "grounded", "sitdown" and
 * "kasanielest" both report the state and gate later branches. The Rigidbody is switched between
 * kinematic and physics-driven as the player lands, falls, hangs or climbs.
 */
using UnityEngine;

public class upravlenieIgrokVMiniIgre : MonoBehaviour
{
    private CharacterController controller;

    /// <summary>
    /// Velocity integrated by hand and applied through controller.Move at the end of Update. Its x
    /// part stays zero unless a wall or ledge jump flag is set.
    /// </summary>
    public Vector3 playerVelocity;

    public float playerSpeed = 4.0f;

    public float jumpHeight = 1.5f;

    public float jumpOtSteni = 3f;

    /// <summary>
    /// Copied from controller.isGrounded at the start of each Update's state checks.
    /// </summary>
    public bool groundedPlayer;

    /// <summary>
    /// Changed by context: -9.81 normally, -2 while touching a wall, and 0 while hanging from a
    /// ledge. It is also reused as the horizontal deceleration of wall jumps.
    /// </summary>
    public float gravityValue = -9.81f;

    private Animator animator;
    public Vector3 move;

    /// <summary>
    /// The ladder currently held. While it is non-null, Update climbs with move.y instead of
    /// walking and applies no gravity.
    /// </summary>
    public GameObject kasanieObekta;
    public GameObject kasaniesteni;

    /// <summary>
    /// The ledge currently hung from. While it is set, gravity and horizontal input are zeroed
    /// until a jump clears it.
    /// </summary>
    public GameObject kasanieKrayPlatform;
    
    /// <summary>
    /// Direction flags of a wall or ledge jump. Update clears the opposite flag each frame, so only
    /// one stays active.
    /// </summary>
    public bool prigokotstenisdelanvpravo;

    public bool prigokotstenisdelanvlevo;

    public GameObject ugolpovorota;

    /// <summary>
    /// Facing value written into transform.right's x each frame. Only its sign matters, because
    /// transform.right takes a direction.
    /// </summary>
    public float kudasmotrit;

    public dverscript dver;

    /// <summary>
    /// Name of the last state started through animaciyPricel. It is cleared when falling so the
    /// same state can start again.
    /// </summary>
    public string vibranayAnimaciy;

    public Rigidbody rigib;

    public GameObject bashny;

    /// <summary>
    /// Counts dash frames since the last landing. With the check rivok &lt;= 20, a dash lasts at
    /// most 21 frames per landing.
    /// </summary>
    public int rivok;

    public bool vzylYshik;

    /// <summary>
    /// Set in Awake from the bashny's perekluchiPlatform. When true, Update does not read the input
    /// axes and keeps whatever value move already holds.
    /// </summary>
    public bool vkluchenoMobilnoeUpravlenie;

    private void Awake()
    {
        rigib = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();

        animator.SetBool("grounded",true);

        controller = gameObject.GetComponent<CharacterController>();

        if(bashny.GetComponent<perekluchiPlatform>().comp == false)
        {
            vkluchenoMobilnoeUpravlenie = true;
        }
    }
    /// <summary>
    /// Starts a state only when it differs from the last one. Without this, callers that run every
    /// frame (such as "podnimaetYshik") would restart the state from its first frame each Update.
    /// </summary>
    public void animaciyPricel(string animaciy)
    {
        
        if (vibranayAnimaciy == animaciy)
            return; 

        animator.Play(animaciy);
        
        vibranayAnimaciy = animaciy;
    }
    /// <summary>
    /// Casts one unit upward from the pivot. Together with the two rays offset 0.2 to each side, it
    /// checks headroom before the player stands up.
    /// </summary>
    public bool proverkaKrishi()
    {
        return Physics.Raycast(transform.position, Vector3.up, 1);
    }
    public bool proverkaKrishi2()
    {
        return Physics.Raycast(new Vector3(transform.position.x-0.2f, transform.position.y, transform.position.z), Vector3.up, 1);
    }
    public bool proverkaKrishi3()
    {
        return Physics.Raycast(new Vector3(transform.position.x+0.2f, transform.position.y, transform.position.z), Vector3.up, 1);
    }
    /// <summary>
    /// Performs the same jump as the keyboard branch in Update. Gravity is reset first because wall
    /// contact may have left it at -2. With the defaults, the upward speed added is sqrt(1.5 × 3 ×
    /// 9.81) ≈ 6.64.
    /// </summary>
    public void prigok()
    {
        if (groundedPlayer && animator.GetBool("sitdown") == false && vzylYshik == false)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -2.3f);
            gravityValue = -9.81f;
            animator.SetBool("grounded", false);
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3f * gravityValue);
        }
    }
    /// <summary>
    /// A wall contact sets slide gravity and turns the player toward the wall, with -1 meaning the
    /// wall is on the left. A ledge contact snaps the player below the ledge and stops vertical
    /// motion.
    /// </summary>
    public void OnCollisionStay(Collision kasaetsy)
    {
        if(kasaetsy.gameObject.tag == "stena")
        {
            kasaniesteni = kasaetsy.gameObject;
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
        if(kasaetsy.gameObject.tag == "ugolplatform")
        {
            // The controller and Rigidbody physics are switched off around the direct position
            // write and restored afterward. For example, a ledge at y 5 puts the player at y 4.7.
            controller.enabled = false;
            rigib.isKinematic = true;
            rigib.useGravity = false;
            kasanieKrayPlatform = kasaetsy.gameObject;
            transform.position = new Vector3(transform.position.x, kasanieKrayPlatform.transform.position.y - 0.3f, transform.position.z);
            playerVelocity.y = 0;
            animator.SetBool("krayPlatform",true);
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
    /// <summary>
    /// Entering a wall stops vertical motion, so a jump into a wall turns straight into the slow
    /// slide.
    /// </summary>
    public void OnCollisionEnter(Collision zadelstenu)
    {
        if(zadelstenu.gameObject.tag == "stena")
        {
            playerVelocity.y = 0;
        }
    }
    /// <summary>
    /// Any exit clears the wall reference, even for non-wall colliders. Normal gravity comes back
    /// unless the player is hanging from a ledge.
    /// </summary>
    public void OnCollisionExit(Collision nekasaetsy)
    {
        kasaniesteni = null;
        if(animator.GetBool("krayPlatform") == false)
        {
            gravityValue = -9.81f;
        }
        if(nekasaetsy.gameObject.tag == "stena")
        {
            animator.SetBool("kasanie", false);
        }
    }
    /// <summary>
    /// Leaving the held ladder's trigger gives a vertical push of sqrt(1.5 × 20) ≈ 5.48 and
    /// releases the ladder.
    /// </summary>
    public void OnTriggerExit(Collider vihodizkasaniy)
    {
        if (kasanieObekta && vihodizkasaniy.gameObject == kasanieObekta)
        {
            playerVelocity.y = Mathf.Sqrt(jumpHeight * -20f * -1f);
            kasanieObekta = null;
            animator.SetBool("kasanielest",false);
        }
    }
    /// <summary>
    /// Dispatches on the touched object's name. The door, ladder and crate actions need E held
    /// during the stay.
    /// </summary>
    public void OnTriggerStay(Collider kasanie)
    {

        if (kasanie.name == "ugolPovorota")
        {
            ugolpovorota = kasanie.gameObject;
        }

        if(kasanie.name == "dver")
        {
            if (Input.GetKey(KeyCode.E))
            {
                dver = kasanie.GetComponent<dverscript>();
                StartCoroutine(dver.otcritieDveri());
            }
        }
        if(kasanie.gameObject.name == "lestnica")
        {

            if (animator.GetBool("sitdown") == false)
            {
                if (Input.GetKey(KeyCode.E))
                {
                    
                    // Centers the player on the ladder, lifts it 0.05 and makes the Rigidbody
                    // kinematic so only the climbing code moves it.
                    transform.position = new Vector3(kasanie.transform.position.x, transform.position.y + 0.05f, transform.position.z);
                    rigib.isKinematic = true;
                    rigib.useGravity = false;
                    kasanieObekta = kasanie.gameObject;
                    animator.SetBool("kasanielest", true);

                }
            }
        }
        if (kasanie.name == "yshik")
        {

            // A crate is taken only while grounded. Its object is destroyed, and the carried state
            // lives on in vzylYshik.
            if (Input.GetKey(KeyCode.E) && groundedPlayer == true)
            {
                
                vzylYshik = true;
                Destroy(kasanie.gameObject);
            }
        }
    }
    /// <summary>
    /// Clears the dash flag that Update sets while Shift is held and that zadelkuvshin reads from
    /// this Animator.
    /// </summary>
    public void konecBroska()
    {
        animator.SetBool("brosokvpered", false);
    }
    /// <summary>
    /// Unlike the stay handler, entering the ladder trigger grabs it at once, without E.
    /// </summary>
    public void OnTriggerEnter(Collider kasanieTrigera)
    {
        if (kasanieTrigera.name == "lestnica")
        {
                transform.position = new Vector3(kasanieTrigera.transform.position.x, transform.position.y + 0.05f, transform.position.z);
                rigib.isKinematic = true;
                rigib.useGravity = false;
                kasanieObekta = kasanieTrigera.gameObject;
                animator.SetBool("kasanielest", true);
        }
    }
    /// <summary>
    /// The order matters. State is refreshed first (clamp, grounded, landing), then walking,
    /// crouching and dashing run, then jumps set velocity, and finally ladder motion or gravity is
    /// applied.
    /// </summary>
    void Update()
    {
        // Caps Rigidbody speed at twice jumpHeight, which is 3 with the defaults.
        if (rigib.velocity.magnitude > jumpHeight * 2)
        {
            rigib.velocity = rigib.velocity.normalized * jumpHeight * 2;
        }

        if (ugolpovorota != null)
        {
            // Forgets the turn marker once it is more than 1 unit away horizontally, which lets
            // the falling branch run again.
            if (Mathf.Abs(ugolpovorota.transform.position.x - transform.position.x) > 1f)
            {
                
                ugolpovorota = null;
            }
        }

        groundedPlayer = controller.isGrounded;

        // When falling faster than 0.5 away from a turn marker, control passes to the physics
        // Rigidbody. vibranayAnimaciy is cleared so the next animaciyPricel call plays.
        if(groundedPlayer == false && playerVelocity.y < -0.5f && ugolpovorota == null)
        {
            rigib.isKinematic = false;
            rigib.useGravity = true;
            animator.SetBool("grounded", false);
            vibranayAnimaciy = null;

        }

        // Landing resets the dash counter and the ledge flag, and zeroes vertical velocity so
        // gravity does not build up while standing.
        if (groundedPlayer && playerVelocity.y < 0){
            rivok = 0;
            animator.SetBool("krayPlatform",false);
            rigib.isKinematic = true;
            rigib.useGravity = false;
            playerVelocity.y = 0;
            animator.SetBool("grounded", true);
        }

        if((controller.collisionFlags & CollisionFlags.Above) != 0)
        {
            playerVelocity.y = 0;
        }
        

        if (vkluchenoMobilnoeUpravlenie == false)
            move = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);

        // Hanging from a ledge cancels gravity and horizontal walking for this frame.
        if(kasanieKrayPlatform != null)
        {
            gravityValue = 0f;
            move.x = 0f;
        }

        if (move.x != 0 && kasanieObekta == null && kasanieKrayPlatform == null && vzylYshik == false)
        {
            // The blend value is speed-relative. For example, move.x 1 at speed 4 gives 0.25. The
            // value uses last frame's playerSpeed, which is set further down.
            animator.SetFloat("velocityX", Mathf.Abs(move.x) / playerSpeed);
            kudasmotrit = move.x;

        }
        if (move.x != 0 && kasanieObekta == null && kasanieKrayPlatform == null && vzylYshik == true)
        {
            animator.SetFloat("velocityXIdetYshik", Mathf.Abs(move.x) / playerSpeed);
            kudasmotrit = move.x;
        }
        if(vzylYshik == true)
        {
            animaciyPricel("podnimaetYshik");
        }
        transform.right = new Vector3(kudasmotrit, 0, 0);

        if (move.x == 0)
        {
            animator.SetFloat("velocityX", 0f);
        }

        if (move.y != 0 && kasanieObekta != null)
        {
            animator.SetFloat("velocityY", Mathf.Abs(move.y) / playerSpeed);
        }
        
        if (move.y == 0)
        {
            animator.SetFloat("velocityY", 0f);
        }

        if (groundedPlayer)
        {
            // Crouching shrinks the collider to height 1.8 with its center lowered to -0.4. The
            // position is saved and restored around the change.
            if (Input.GetKey(KeyCode.S) && move.y < 0 && animator.GetBool("sitdown") == false && vibranayAnimaciy != "polzetPoLestnice")
            {

                Vector3 polozenie = transform.localPosition;
                controller.height = 1.8f;
                controller.center = new Vector3(0, -0.4f, 0);
                animator.SetBool("sitdown", true);
                animaciyPricel("prisel");
                transform.localPosition = polozenie;
            }
            // The player stands back up only when vertical input is released and all three
            // headroom rays are clear.
            if (move.y == 0 && animator.GetBool("sitdown") == true && proverkaKrishi() == false && proverkaKrishi3() == false && proverkaKrishi2() == false)
            {

                Vector3 polozenie = transform.localPosition;
                controller.height = 2.8f;
                controller.center = new Vector3(0, 0.08f, 0);
                animator.SetBool("sitdown", false);
                animaciyPricel("vstaet");
                transform.localPosition = polozenie;
            }
        }
            // The dash adds a double-speed Move on top of the normal walk below. At speed 4 with
            // move.x 1, the player covers 12 units per second. It is blocked against walls.
            if (kasaniesteni == null && rivok <= 20 && move.x != 0 && Input.GetKey(KeyCode.LeftShift))
            {
                animator.SetBool("brosokvpered", true);
                controller.Move(new Vector3(move.x, 0, 0) * Time.deltaTime * playerSpeed * 2);
                rivok = rivok + 1;
            }
        
        

        if (animator.GetBool("sitdown"))
        {
            move.y = 0f;
        }
        // Speed follows collider height: 1.8 when crouched gives 2, and 2.8 when standing gives 4.
        // This overrides any inspector value.
        if (controller.height < 2)
        {
            playerSpeed = 2f;
        }
        else
        {
            playerSpeed = 4f;
        }
       

      
            
        if (controller.enabled == true && kasanieObekta == null)
        {
            controller.Move(new Vector3(move.x, 0, 0) * Time.deltaTime * playerSpeed);
        }


        // Uses GetButton, so holding Jump re-jumps on each grounded frame.
        if (Input.GetButton("Jump") && groundedPlayer && animator.GetBool("sitdown") == false && vzylYshik == false)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -2.3f);
            gravityValue = -9.81f;
            animator.SetBool("grounded", false);
            playerVelocity.y += Mathf.Sqrt(jumpHeight * -3f * gravityValue);
        }


        // The wall jump pushes away from the wall with x and y speeds of sqrt(1.5 × 20) ≈ 5.48
        // each.
        if (Input.GetButtonDown("Jump") && kasaniesteni)
        {
            if (kasaniesteni.transform.position.x < transform.position.x)
            {
                prigokotstenisdelanvpravo = true;
                playerVelocity.x = Mathf.Sqrt(jumpHeight * -10f * -2f);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10f * -2f);
            }
            if (kasaniesteni.transform.position.x > transform.position.x)
            {
                prigokotstenisdelanvlevo = true;
                prigokotstenisdelanvpravo = false;
                playerVelocity.x = -Mathf.Sqrt(jumpHeight * -10f * -2f);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10f * -2f);
            }
            gravityValue = -9.81f;
            animator.SetBool("grounded", false);
            animator.SetBool("krayPlatform", false);
        }

        // The ledge jump gives a weaker sideways push of sqrt(15) ≈ 3.87 and the same upward 5.48.
        // Clearing the ledge lets gravity resume this frame.
        if (Input.GetButtonDown("Jump") && kasanieKrayPlatform)
        {
            if (kasanieKrayPlatform.transform.position.x < transform.position.x)
            {
                prigokotstenisdelanvpravo = true;
                playerVelocity.x = Mathf.Sqrt(jumpHeight * -10f * -1f);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10f * -2f);
            }
            if (kasanieKrayPlatform.transform.position.x > transform.position.x)
            {
                prigokotstenisdelanvlevo = true;
                prigokotstenisdelanvpravo = false;
                playerVelocity.x = -Mathf.Sqrt(jumpHeight * -10f * -1f);
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10f * -2f);
            }
            animator.SetBool("krayPlatform", false);
            kasanieKrayPlatform = null;
            gravityValue = -9.81f;
        }


        // Horizontal jump speed decays by about 9.81 per second. Starting from 5.48, it falls
        // below 1 after about 0.46 seconds.
        if (prigokotstenisdelanvpravo)
        {
            prigokotstenisdelanvlevo = false;
            playerVelocity.x += gravityValue * Time.deltaTime;
            
        }

        if (prigokotstenisdelanvlevo)
        {
            prigokotstenisdelanvpravo = false;
            playerVelocity.x += -gravityValue * Time.deltaTime;
            
        }
        // Speeds inside ±1 end the jump, so the next block also keeps x at zero.
        if (playerVelocity.x < 1f && playerVelocity.x > -1f)
        {
            prigokotstenisdelanvpravo = false;
            prigokotstenisdelanvlevo = false;
            playerVelocity.x = 0f;
        }

        if (prigokotstenisdelanvlevo == false && prigokotstenisdelanvpravo == false)
        {
            playerVelocity.x = 0f;
        }


        

        // On a ladder, vertical input moves the player at playerSpeed and re-centers it on the
        // ladder's x. A jump lets go with an upward speed of about 3.87. Reaching the ground while
        // not moving up also releases the ladder.
        if (kasanieObekta != null)
        {

            playerVelocity.y = 0;
            if (move.y != 0)
            {
                controller.Move(new Vector3(0, move.y, 0) * Time.deltaTime * playerSpeed);
                transform.position = new Vector3(kasanieObekta.transform.position.x, transform.position.y, transform.position.z);
            }


            if (kasanieObekta && Input.GetButtonDown("Jump"))
            {
                playerVelocity.y = Mathf.Sqrt(jumpHeight * -10f * -1f);
                kasanieObekta = null;
                animaciyPricel("stoit");
                animator.SetBool("kasanielest", false);
                rigib.isKinematic = false;
                rigib.useGravity = true;
            }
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

        // This is where gravity accumulates. For example, -9.81 over a 0.02 s frame adds -0.196.
        // The step is skipped entirely while climbing or hanging.
        if (kasanieObekta == null && kasanieKrayPlatform == null)
        {
            playerVelocity.y += gravityValue * Time.deltaTime;
            if (controller.enabled == true)
            {
                controller.Move(playerVelocity * Time.deltaTime);
            }
        }
        
      
        
        
    }

}
