/*
 * Drives a Rigidbody player from keyboard axes: walking, a Shift dash with a two-second tinted
 * cooldown, jumping, a short wall hang with a wall jump, and ladder climbing that starts when R is
 * held inside a ladder trigger. Update runs in a fixed order each frame: cooldown timers, ladder
 * movement, input read, walking and facing, jump impulses, speed clamp, then ground and wall
 * checks that can start the hang coroutine. Raycasts sized from the collider bounds decide ground
 * and wall contact, and CheckGround also records the object just below, which starts the
 * leave-ladder coroutine when it is the ladder. The animator flags grounded, brosokvpered and
 * kasanielest and the floats velocityX and velocityY follow these states.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class igrokControler : MonoBehaviour
{
    /// <summary>
    /// Gates the normal jump impulse; cleared by jumping or by the ladder, and set again in Update
    /// when CheckGround finds floor.
    /// </summary>
    public bool OnGround = true;
    public float maxSkorost;
    public float silaprigka;
    public float silabroska;
    public Vector2 dvigenie;
    private Animator animator;
    private Rigidbody rigib;
    /// <summary>
    /// True only during the 0.3 s window of zavisNaStene; it blocks walking and enables the
    /// wall-jump branch of the Jump input.
    /// </summary>
    public bool prigokOtSteni;
    public float rastoynieDoPlatformi;
    public bool naLestnice;
    public float skorostpodEma;
    /// <summary>
    /// Saved on ladder entry after x is snapped to the ladder; Update pins x to it and uses its y
    /// as the lowest point reachable while climbing.
    /// </summary>
    public Vector3 pologeniePeredles;
    /// <summary>
    /// Last object hit by the 1-unit ray in CheckGround; a miss does not clear it, so it keeps the
    /// previous object.
    /// </summary>
    public GameObject kasaetsyetogoobekta;
    public dverscript dver;
    /// <summary>
    /// Dash cooldown in seconds; it counts up while brosokSdelal is set, and a dash can start or
    /// continue only while it is below 0.1.
    /// </summary>
    private float timer;
    private bool brosokSdelal;
    /// <summary>
    /// Counts for one second after a wall hang starts; a new hang can start only while it is below
    /// 0.05.
    /// </summary>
    private float timerprogokotsteni;
    private bool prigokotstenisdelan;
    /// <summary>
    /// Position at the start of a hang; while airborne and touching a wall, x is held here.
    /// </summary>
    public Vector3 pologenieUsteni;
    public GameObject ugolpovorota;
    void Awake()
    {
        animator = GetComponent<Animator>();
        animator.SetBool("grounded", true);
        rigib = GetComponent<Rigidbody>();
    }
    /// <summary>
    /// After 0.3 s restores physics and clears the ladder flag and the remembered ground object, so
    /// the grounded-on-ladder check in Update does not fire again from the same contact.
    /// </summary>
    public IEnumerator vihodSlestnici()
    {
        yield return new WaitForSeconds(0.3f);
        rigib.isKinematic = false;
        rigib.useGravity= true;
        naLestnice = false;
        kasaetsyetogoobekta = null;
        StopCoroutine(vihodSlestnici());
    }
    /// <summary>
    /// Freezes the body for 0.3 s; a Jump press during that window performs the wall jump, then
    /// gravity resumes.
    /// </summary>
    public IEnumerator zavisNaStene()
    {
        Debug.Log("vklcorotina;");
        rigib.isKinematic = true;
        rigib.useGravity = false;
        prigokOtSteni = true;
        yield return new WaitForSeconds(0.3f);
        prigokOtSteni = false;
        rigib.isKinematic = false;
        rigib.useGravity = true;
    }
    public void konecBroska()
    {
        animator.SetBool("brosokvpered", false);
    }
    /// <summary>
    /// Example: with bounds extents.y of 0.5 the returned ray is 0.6 long, so it hits only
    /// something within 0.1 below the collider's bottom.
    /// </summary>
    public bool CheckGround()
    {
        Physics.Raycast(transform.position, Vector3.down, out RaycastHit hit, 1f);
        if (hit.collider)
        {
            kasaetsyetogoobekta = hit.collider.gameObject;
        }
        float extHeight = GetComponent<Collider>().bounds.extents.y;
        return Physics.Raycast(transform.position, Vector3.down, extHeight + 0.1f);
    }
    /// <summary>
    /// Same test toward +x: half the collider width plus 0.1.
    /// </summary>
    public bool CheckGroundRight()
    {
        float extWidth = GetComponent<Collider>().bounds.extents.x;
        return Physics.Raycast(transform.position, Vector3.right, extWidth + 0.1f);
    }

    public bool CheckGroundLeft()
    {
        float extWidth = GetComponent<Collider>().bounds.extents.x;
        return Physics.Raycast(transform.position, Vector3.left, extWidth + 0.1f);
    }

    /// <summary>
    /// A solid hit on the ladder turns its box collider into a trigger, so the player passes into
    /// it and the ladder branch of OnTriggerStay can run.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.name == "lestnica")
        {
            collision.collider.GetComponent<BoxCollider>().isTrigger = true;
        }
    }
    /// <summary>
    /// Called every physics step while inside a trigger, so holding R starts the door coroutine
    /// again on each step.
    /// </summary>
    private void OnTriggerStay(Collider kasanie)
    {
        if(kasanie.name == "ugolPovorota")
        {
            ugolpovorota = kasanie.gameObject;
        }
        if(kasanie.name == "dver")
        {
            if (Input.GetKey(KeyCode.R))
            {
                dver = kasanie.GetComponent<dverscript>();
                StartCoroutine(dver.otcritieDveri());
            }
        }
        if(kasanie.name == "lestnica")
        {
            if (Input.GetKey(KeyCode.R))
            {
                animator.SetBool("kasanielest", true);
                naLestnice = true;
                // The player is snapped to the ladder's x before pologeniePeredles is saved, so
                // climbing stays centred on it.
                transform.position = new Vector3(kasanie.transform.position.x, transform.position.y, transform.position.z);
                pologeniePeredles = transform.position;
            }
        }
        

        
    }

    void Update()
    {
        // The corner reference is dropped once the player is more than 0.5 units away
        // horizontally.
        if(ugolpovorota != null && Mathf.Abs(ugolpovorota.transform.position.x - transform.position.x) > 0.5f)
        {
            ugolpovorota = null;
        }
        rigib.inertiaTensor= Vector3.zero ;
        if(brosokSdelal)
        {
            // Tint goes from (1, 0.5, 0.5) at timer 0 to white at timer 1, and resets to white at
            // 2.
            GetComponent<SpriteRenderer>().color = new Color(1,timer / 2f + 0.5f,timer / 2f + 0.5f);
            timer = timer + 1 * Time.deltaTime;
        }
        if(timer > 2)
        {
            GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            timer = 0;
            brosokSdelal = false;
        }
        if (prigokotstenisdelan)
        {
            timerprogokotsteni = timerprogokotsteni + 1 * Time.deltaTime;
        }
        if (timerprogokotsteni > 1)
        {
            timerprogokotsteni = 0;
            prigokotstenisdelan = false;
        }
        // On the ladder physics is off and x is pinned; the y clamp keeps the player from going
        // below the entry height, and both directions move at maxSkorost while the animation speed
        // is scaled by skorostpodEma.
        if (naLestnice)
        {
            OnGround= false;
            rigib.isKinematic = true;
            rigib.useGravity = false;
            dvigenie.x = 0;
            transform.position = new Vector3(pologeniePeredles.x, transform.position.y , transform.position.z);
            if(pologeniePeredles.y > transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, pologeniePeredles.y, transform.position.z);
            }
            if (dvigenie.y < 0 && pologeniePeredles.y <= transform.position.y)
            {
                animator.SetFloat("velocityY", Mathf.Abs(dvigenie.y) / skorostpodEma);
                transform.Translate(0,dvigenie.y * Time.deltaTime * maxSkorost,0);
            }
            if (dvigenie.y > 0 && pologeniePeredles.y <= transform.position.y)
            {
                animator.SetFloat("velocityY",Mathf.Abs(dvigenie.y) / skorostpodEma);
                transform.Translate(0, dvigenie.y * Time.deltaTime * maxSkorost,0);
            }
            if(dvigenie.y == 0)
            {
                animator.SetFloat("velocityY", 0);
            }

        }
        // Axes are read after the ladder block, so ladder movement uses the previous frame's
        // input.
        dvigenie.x = Input.GetAxis("Horizontal");
        dvigenie.y = Input.GetAxis("Vertical");
        // Walking is allowed unless walls touch both sides.
        if (CheckGroundLeft() == false || CheckGroundRight() == false) {
            if (prigokOtSteni == false)
            {
                if (dvigenie.x > 0 && animator.GetBool("brosokvpered") == false)
                {
                    animator.SetFloat("velocityX", Mathf.Abs(dvigenie.x) / maxSkorost);
                    transform.Translate(dvigenie.x * Time.deltaTime * maxSkorost, 0, 0);
                    
                }
                if (dvigenie.x < 0 && animator.GetBool("brosokvpered") == false)
                {
                    animator.SetFloat("velocityX", Mathf.Abs(dvigenie.x) / maxSkorost);
                    transform.Translate(dvigenie.x * Time.deltaTime * maxSkorost, 0, 0);
                 
                }
                // Shift while moving starts a dash at five times walking speed; the walk checks
                // ran earlier in this frame, so the first dash frame also walks, and later frames
                // only dash until konecBroska clears brosokvpered.
                if (dvigenie.x > 0 && Input.GetKey(KeyCode.LeftShift) && timer < 0.1f)
                {
                    brosokSdelal = true;
                    animator.SetBool("brosokvpered", true);
                    transform.Translate(dvigenie.x * Time.deltaTime * maxSkorost * 5, 0, 0);
                }
                if (dvigenie.x < 0 && Input.GetKey(KeyCode.LeftShift) && timer < 0.1f)
                {
                    brosokSdelal = true;
                    animator.SetBool("brosokvpered", true);
                    transform.Translate(dvigenie.x * Time.deltaTime * maxSkorost * 5, 0, 0);
                }

            }
        }
        if (dvigenie.x == 0)
        {
            animator.SetFloat("velocityX", 0);

        }

            // Facing flips the sign of the x scale, with a 0.01 dead zone so tiny axis values keep
            // the current facing.
            if (dvigenie.x > 0.01f){
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        else if (dvigenie.x < -0.01f){
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) *-1, transform.localScale.y, transform.localScale.z);
        }
        // GetButton is true on every frame the button is held, but OnGround is cleared after the
        // first impulse, so one press gives one jump.
        if (Input.GetButton("Jump"))
        {
            if (OnGround)
            {
                animator.SetBool("grounded", false);
                rigib.AddForce(transform.up * silaprigka, ForceMode.Impulse); 
                OnGround = false;
            }

            // Wall jump pushes away from the touched wall along (±1, 3, 0) times twice silaprigka;
            // touching both walls applies both, and their x parts cancel.
            if (prigokOtSteni)
            {
                rigib.isKinematic = false;
                rigib.useGravity = true;
                animator.SetBool("grounded", false);
                if (CheckGroundLeft())
                {
                    rigib.AddForce(new Vector3(1,3,0) * silaprigka * 2, ForceMode.Impulse);
                }
                if (CheckGroundRight())
                {
                    rigib.AddForce(new Vector3(-1,3,0) * silaprigka * 2, ForceMode.Impulse);
                }
                OnGround = false;

            }

        }

        // Speed is capped at twice silaprigka; with silaprigka 5 any velocity above 10 is scaled
        // down to length 10.
        if(rigib.velocity.magnitude > silaprigka * 2)
        {
            rigib.velocity = rigib.velocity.normalized * silaprigka * 2;
        }

        if(OnGround == false)
        {
            if(CheckGround())
            {
                animator.SetBool("grounded", true);
                OnGround = true;
            }
            if(CheckGroundLeft() || CheckGroundRight())
            {
                // The hang coroutine can start only near the start of the one-second window; x is
                // then held at the saved wall position while airborne.
                if (timerprogokotsteni < 0.05f)
                {
                    pologenieUsteni = transform.position;
                    prigokotstenisdelan = true;
                    StartCoroutine(zavisNaStene());
                    dvigenie.x = 0;
                }
                transform.position = new Vector3(pologenieUsteni.x, transform.position.y, transform.position.z);
            }
        }

        // Standing on the ladder object ends climbing through vihodSlestnici.
        if(OnGround == true && kasaetsyetogoobekta != null)
        {
            if(kasaetsyetogoobekta.name == "lestnica")
            {
                animator.SetBool("grounded", true);
                animator.SetBool("kasanielest", false);
                StartCoroutine(vihodSlestnici());
            }
        }
     
    }
}
