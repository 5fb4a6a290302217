/*
 * Enemy that turns to face the object named Igrok and picks a spear-strike or standing animation
 * by distance. The distance is sampled every 0.2 s, while facing updates every frame when the
 * player is within 10 units.
 */
using UnityEngine;
using static UnityEngine.GraphicsBuffer;

public class lyguhscript : MonoBehaviour
{
    public float rastoynieDoGeroy;
    private float timer;
    public int kudasmotrit = 1;
    public GameObject glavniiGeroi;
    public float dlinaperemesheniy;
    public bool napravleniy;
    public float rastoynieperemesheniy;
    public string animaciyLyguh;
    /// <summary>
    /// Heart objects that scriptOrugiy plays the break animation on when this enemy is hit.
    /// </summary>
    public GameObject[] gizn;
    void Start()
    {
        // Looked up by name only once; if it is null, facing stops and the animation uses the last
        // stored distance.
        glavniiGeroi = GameObject.Find("Igrok");
        dlinaperemesheniy = rastoynieperemesheniy;
    }
    /// <summary>
    /// Plays the state only when it differs from the last requested one, so repeated calls each
    /// frame do not restart the animation.
    /// </summary>
    public void animaciyLyguhi(string animaciy)
    {
        if (animaciyLyguh == animaciy)
        {
            return;
        }
        GetComponent<Animator>().Play(animaciy);
        animaciyLyguh = animaciy;
    }
    void Update()
    {
        timer = timer + 1 * Time.deltaTime;
        if (glavniiGeroi != null)
        {
            if (timer > 0.2f)
            {
                timer = 0;
                rastoynieDoGeroy = Vector2.Distance(transform.position, glavniiGeroi.transform.position);
            }
            // Closer than 0.2 units the facing is left unchanged.
            if (rastoynieDoGeroy < 10 && rastoynieDoGeroy > 0.2f)
            {
                if (transform.position.x < glavniiGeroi.transform.position.x)
                {
                    kudasmotrit = 1;
                }

                if (transform.position.x > glavniiGeroi.transform.position.x)
                {
                    kudasmotrit = -1;
                }

                transform.right = new Vector3(kudasmotrit, 0, 0);
            }
        }
     
        // At exactly 4 neither branch runs and the current animation stays.
        if (rastoynieDoGeroy < 4)
        {
            animaciyLyguhi("lyguhUdarKopiem");
        }
        if (rastoynieDoGeroy > 4)
        {
            animaciyLyguhi("lyguhStoit");
        }
    }
   


    


}
