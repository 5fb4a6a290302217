/*
 * Fireball moving along x at 10 units per second in the sign of napravleniePoleta. On touching
 * koluchki it lights them, and after 3 s it destroys itself along with the last koluchki it
 * touched.
 */
using UnityEngine;

public class ogneniiSharScript : MonoBehaviour
{
    public float napravleniePoleta;
    public float vremyGizni;
    public GameObject derevo;
    public void OnTriggerEnter(Collider kasaniekoluchki)
    {
      if(kasaniekoluchki.name == "koluchki")
        {
            kasaniekoluchki.GetComponent<zapuskOgny>().goriOgon();
            // Only the most recent koluchki is remembered for removal.
            derevo = kasaniekoluchki.gameObject;
        }
    }


    void Update()
    {
        // Only the sign is kept; a value of 0 stays 0 and the ball does not move.
        if (napravleniePoleta > 0 )
        {
            napravleniePoleta = 1;
        }
        if (napravleniePoleta < 0)
        {
            napravleniePoleta = -1;
        }
        transform.Translate(napravleniePoleta * 10 * Time.deltaTime,0,0);

        vremyGizni = vremyGizni + 1 * Time.deltaTime;
        if(vremyGizni > 3)
        {
            if(derevo != null)
            {
            Destroy(derevo);
            }
            Destroy(gameObject);
        }
    }
}
