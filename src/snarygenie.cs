/*
 * Slides a UI panel in and out along x when Z is pressed, and fades the ekran overlay at the end
 * stops. Each press flips snarigenievidvinuto and sets snarigeniedvigetsy, and further presses are
 * ignored until Update reaches a stop.
 */
using UnityEngine;

public class snarygenie : MonoBehaviour
{
    public bool snarigeniedvigetsy;
    public bool snarigenievidvinuto;
    public GameObject ekran;
    // Start is called before the first frame update
    void Start()
    {
        // Integer division applies here: on a 1920-pixel screen -1920/4*3 is -1440, so the hidden
        // rest position is -1430.
        transform.localPosition = new Vector3(-Screen.width / 4 * 3 + 10, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Z) && !snarigeniedvigetsy)
        {
            snarigeniedvigetsy = true;
            if (!snarigenievidvinuto)
            {
                snarigenievidvinuto = true;
            }
            else
            {
                snarigenievidvinuto = false;
            }
        }

        if (snarigeniedvigetsy)
        {
            if(snarigenievidvinuto)
            {
                transform.Translate(100 * Time.deltaTime, 0, 0);
                
                // For 1920 pixels this stop is about -711; the panel snaps just right of it and
                // the overlay turns 70% opaque black.
                if (transform.localPosition.x >= -Screen.width/2.7f)
                {
                    snarigeniedvigetsy = false;
                    transform.localPosition = new Vector3(-Screen.width / 2.7f+10, 0, 0);
                    ekran.GetComponent<UnityEngine.UI.Image>().color = new Color(0,0,0,0.7f);
                }
            }
            if (!snarigenievidvinuto)
            {
                transform.Translate(-100 * Time.deltaTime, 0, 0);
                if (transform.localPosition.x <= -Screen.width / 4*3)
                {
                    snarigeniedvigetsy = false;
                    transform.localPosition = new Vector3(-Screen.width / 4 * 3+10, 0, 0);
                    ekran.GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0f);
                }
            }



        }
    }
}
