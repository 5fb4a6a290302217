/*
 * Height meter UI: places a player icon and a lava bar at their world y divided by 10 minus
 * offsets. It then plays a calm animation on the icon when the gap is wider than
 * minimalnoeRastoynie, and a warning animation otherwise.
 */
using UnityEngine;

public class scriptpvisotomer : MonoBehaviour
{
    public GameObject igrok;
    public GameObject lava;
    public GameObject iconMishi;
    public GameObject polosaLavi;
    public float rastoynie;
    public float raznicaIgroka;
    public float raznicaLavi;
    public float minimalnoeRastoynie;

    void Update()
    {
        // Computed before the positions are updated, so this value is one frame behind.
        rastoynie = Mathf.Abs(iconMishi.transform.localPosition.y - polosaLavi.transform.localPosition.y);
      if(igrok != null)
        {
            // Example: player y 50 with raznicaIgroka 2 puts the icon at local y 3; if igrok is
            // null the icon keeps its last place.
            iconMishi.transform.localPosition = new Vector3(0, igrok.transform.position.y / 10 - raznicaIgroka, 0);
        }

        polosaLavi.transform.localPosition = new Vector3(0, lava.transform.position.y / 10 - raznicaLavi, 0);

        if(Mathf.Abs(iconMishi.transform.localPosition.y - polosaLavi.transform.localPosition.y) > minimalnoeRastoynie)
        {
            iconMishi.GetComponent<Animator>().Play("iconspocoistvie");
        }
        // A gap exactly equal to minimalnoeRastoynie counts as the warning case.
        if(Mathf.Abs(iconMishi.transform.localPosition.y - polosaLavi.transform.localPosition.y) <= minimalnoeRastoynie)
        {
            iconMishi.GetComponent<Animator>().Play("iconPribligenieLavi");
        }


    }
}
