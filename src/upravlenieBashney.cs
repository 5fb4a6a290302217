/*
 * Rotates the tower by 90 degrees around its vertical axis when the player presses Q at a corner
 * trigger, and carries the player along. While the player is inside the tower's trigger they are
 * parented to it, so the rotation moves them too. povorot chooses a direction and raises one of
 * two flags. Update then spins the tower a little faster each frame and freezes the player's
 * controller, physics and animator. Once the accumulated angle reaches 90, it snaps the tower to a
 * multiple of 90 and gives control back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpravlenieBashney : MonoBehaviour
{
    /// <summary>
    /// Snap targets for a finished turn. Both signs, and both 0 and 360, are listed so the closest
    /// one can be compared directly with localEulerAngles.y. For example, 358 snaps to 360.
    /// </summary>
    float[] ugliPrivyzki = { 90, 180, 270, 360, -90, -180, -270, 0, -360 };
    /// <summary>
    /// Largest difference, in degrees, that the snap search accepts. The search overwrites it, so
    /// it is set back to 10 after each search.
    /// </summary>
    float minRaznica = 10;

    public Vector3 pologenieIgroka;
    public GameObject igrok;

    public int povernulVnoll;
    public bool povorotvpravo, povorotvlevo;
    /// <summary>
    /// Degrees turned so far in the current turn. It grows by a positive amount in both directions,
    /// so one &gt;= 90 check ends either turn.
    /// </summary>
    public float ugolpovorota;
    public bool povorotsnova;

    float skorostpovorota;
    public float nachalnposiciyugla, posiciyugla;
    float ugolPrivyzki;
    public void povorot()
    {
        // The corner reference and vertical speed come from upravlenieIgrokom when it is attached,
        // otherwise from upravlenieIgrokVMiniIgre.
        GameObject ugol = igrok.GetComponent<upravlenieIgrokom>() ? igrok.GetComponent<upravlenieIgrokom>().ugolpovorota : igrok.GetComponent<upravlenieIgrokVMiniIgre>().ugolpovorota;
        float skorostY = igrok.GetComponent<upravlenieIgrokom>() ? igrok.GetComponent<upravlenieIgrokom>().playerVelocity.y : igrok.GetComponent<upravlenieIgrokVMiniIgre>().playerVelocity.y;
        // A corner to the right of the tower's centre starts a rightward turn. A turn starts only
        // when the player's vertical speed is below 0.4 and no turn is already running, so presses
        // during a turn do nothing.
        if (ugol.transform.position.x > transform.position.x && Mathf.Abs(skorostY) < 0.4f && !povorotvlevo && !povorotvpravo)
        {
            pologenieIgroka = igrok.transform.localPosition;
            povorotvpravo = true;
        }

        if (ugol.transform.position.x < transform.position.x && Mathf.Abs(skorostY) < 0.4f && !povorotvpravo && !povorotvlevo)
        {
            pologenieIgroka = igrok.transform.localPosition;
            povorotvlevo = true;
        }
    }
    private void Start()
    {
        igrok = GameObject.Find("Igrok");
        skorostpovorota = 0.1f;
        nachalnposiciyugla = transform.eulerAngles.y;
    }

    /// <summary>
    /// Parenting the player to the tower on entry makes them ride along with its rotation; leaving
    /// the trigger unparents them.
    /// </summary>
    private void OnTriggerEnter(Collider kasaniebashni)
    {
        if (kasaniebashni.gameObject == igrok)
        {
            igrok.transform.SetParent(transform);
        }
    }
    private void OnTriggerExit(Collider vihodizBashni)
    {
        if (vihodizBashni.gameObject == igrok)
        {
            igrok.transform.SetParent(null);
        }
    }
    private void Update()
    {
        posiciyugla = transform.eulerAngles.y;
        if (igrok)
        {
            // Q starts a turn only while the player controller holds a corner reference, which it
            // records from a trigger named ugolPovorota.
            if (igrok.GetComponent<upravlenieIgrokom>())
            {
                if (!igrok.GetComponent<upravlenieIgrokom>().ugolpovorota)
                {
                    povorotsnova = true;
                }
                if (igrok.GetComponent<upravlenieIgrokom>().ugolpovorota)
                {
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        povorot();
                    }
                }
            }
            if (igrok.GetComponent<upravlenieIgrokVMiniIgre>())
            {
                if (!igrok.GetComponent<upravlenieIgrokVMiniIgre>().ugolpovorota)
                {
                    povorotsnova = true;
                }
                if (igrok.GetComponent<upravlenieIgrokVMiniIgre>().ugolpovorota)
                {
                    if (Input.GetKeyDown(KeyCode.Q))
                    {
                        povorot();
                    }
                }
            }

        }
        if (povorotvpravo == true)
        {
            // Turn speed rises by 2.8 each frame, so the turn accelerates: after 10 frames it is
            // 28.1 degrees per second. The player's controller, gravity, dynamic physics and
            // animator are switched off so they cannot fight the parent's rotation.
            skorostpovorota = skorostpovorota + 2.8f;
            igrok.GetComponent<CharacterController>().enabled = false;
            igrok.GetComponent<Rigidbody>().useGravity = false;
            igrok.GetComponent<Rigidbody>().isKinematic = true;
            igrok.GetComponent<Animator>().enabled = false;


            transform.Rotate(0, skorostpovorota * Time.deltaTime, 0);
            ugolpovorota = ugolpovorota + skorostpovorota * Time.deltaTime;
            if (igrok.GetComponent<upravlenieIgrokom>())
            {
                // Vertical velocity is cleared every frame so no fall builds up while the
                // controller is paused.
                igrok.GetComponent<upravlenieIgrokom>().playerVelocity.y = 0;
            }
            if (igrok.GetComponent<upravlenieIgrokVMiniIgre>())
            {
                igrok.GetComponent<upravlenieIgrokVMiniIgre>().playerVelocity.y = 0;
            }
        }

        if (povorotvlevo == true)
        {
            skorostpovorota = skorostpovorota + 2.8f;
            igrok.GetComponent<CharacterController>().enabled = false;
            igrok.GetComponent<Rigidbody>().useGravity = false;
            igrok.GetComponent<Rigidbody>().isKinematic = true;
            igrok.GetComponent<Animator>().enabled = false;

            // Mirrors the right turn with a negative rotation; the counter below still grows by a
            // positive amount.
            transform.Rotate(0, -skorostpovorota * Time.deltaTime, 0);
            ugolpovorota = ugolpovorota + skorostpovorota * Time.deltaTime;
            if (igrok.GetComponent<upravlenieIgrokom>())
            {
                igrok.GetComponent<upravlenieIgrokom>().playerVelocity.y = 0;
            }
            if (igrok.GetComponent<upravlenieIgrokVMiniIgre>())
            {
                igrok.GetComponent<upravlenieIgrokVMiniIgre>().playerVelocity.y = 0;
            }
        }
        // The last frame can overshoot 90, so the final angle is snapped to the closest entry of
        // ugliPrivyzki rather than trusted.
        if (ugolpovorota >= 90)
        {
            Debug.Log(ugolPrivyzki);
            // Example: with y = 92.5, the entry 90 differs by -2.5, which is under 10, and no
            // other entry is closer, so the tower snaps to 90. If no entry is within 10 degrees,
            // ugolPrivyzki keeps its previous value.
            for (int i = 0; i < ugliPrivyzki.Length; i++)
            {
                float raznica = ugliPrivyzki[i] - transform.localEulerAngles.y;
                if (Mathf.Abs(raznica) < Mathf.Abs(minRaznica))
                {
                    ugolPrivyzki = ugliPrivyzki[i];
                    minRaznica = raznica;
                }
            }
            minRaznica = 10;
            // Restores everything frozen at the start of the turn and resets the counters, so the
            // next turn starts again at speed 0.1.
            igrok.GetComponent<CharacterController>().enabled = true;
            igrok.GetComponent<Rigidbody>().useGravity = true;
            igrok.GetComponent<Rigidbody>().isKinematic = false;
            povorotvlevo = false;
            povorotvpravo = false;
            ugolpovorota = 0;
            skorostpovorota = 0.1f;
            igrok.GetComponent<Animator>().enabled = true;
            nachalnposiciyugla = transform.eulerAngles.y;
            // A resting angle within 3 degrees of zero is recorded as 360.
            if (nachalnposiciyugla < 3 && nachalnposiciyugla > -3)
            {
                nachalnposiciyugla = 360;
            }
            transform.localEulerAngles = new Vector3(0, ugolPrivyzki, 0);
            // Puts the player back on the fixed depth plane z = -2.3 that the movement code also
            // uses.
            igrok.transform.position = new Vector3(igrok.transform.position.x, igrok.transform.position.y, -2.3f);

        }


    }
}
