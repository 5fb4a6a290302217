/*
 * Builds a ladder once at startup from its own BoxCollider height. It renames itself "lestnica",
 * the name the player controller matches for climbing. It then stretches the two side supports and
 * fills the ladder with step copies. Its local x and z against the parent decide which marker is
 * raised and where a platform prefab is spawned under that parent (bashny).
 */
using UnityEngine;

public class uvelichenieLestnic : MonoBehaviour
{
    /// <summary>
    /// Collider height that drives support length, step count and marker lift.
    /// </summary>
    public float razmercolider;

    public GameObject stupen;

    public GameObject polozprav;

    public GameObject polozlev;

    public GameObject pravaymetka;

    public GameObject levaymetka;

    public GameObject platformPrefab;

    public GameObject bashny;

    void Start()
    {
        // Assigned here from the parent, replacing any inspector value, so the ladder must sit
        // under a parent.
        bashny = transform.parent.gameObject;

        // The player's trigger handlers compare this exact name.
        name = "lestnica";
        razmercolider = GetComponent<BoxCollider>().size.y;

        // Supports scale with razmercolider + 6; a collider height of 4 gives length 300 and a local
        // y of 3.
        polozprav.transform.localScale = new Vector3(10, 10, 30 * (razmercolider + 6));
        polozprav.transform.localPosition = new Vector3(0.5f, 0.3f * (razmercolider + 6), 0);


        polozlev.transform.localScale = new Vector3(10, 10, 30 * (razmercolider + 6));
        // Mirrors the right support at x -0.5.
        polozlev.transform.localPosition = new Vector3(-0.5f, 0.3f * (razmercolider + 6), 0);


        // Four side tests follow, one per side of the parent. They can overlap: local (0.6, y,
        // 0.6) passes both this one and the x > 0.5 test, raising both markers and spawning two
        // platforms. Positions with |x| and |z| at most 0.5 spawn none.
        if (transform.localPosition.z > 0.5f)
        {
            if(transform.localPosition.x >= 0)
            {
                // The world-space lift is razmercolider / 2 - 1.5. A height of 4 gives +0.5, and a
                // height of 2 gives -0.5, which lowers the marker.
                pravaymetka.transform.position = new Vector3(pravaymetka.transform.position.x, pravaymetka.transform.position.y + razmercolider /2 - 1.5f, pravaymetka.transform.position.z);

                // The platform is parented first with its world position kept. It then gets a
                // fixed local scale and the ladder's local rotation, and is finally moved onto the
                // marker.
                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = pravaymetka.transform.position;
            }
            if (transform.localPosition.x < 0)
            {
                levaymetka.transform.position = new Vector3(levaymetka.transform.position.x, levaymetka.transform.position.y + razmercolider / 2 - 1.5f, levaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = levaymetka.transform.position;
            }
        }

        // On this side, a non-positive z uses the right marker and a positive z uses the left.
        if (transform.localPosition.x > 0.5f)
        {

            if (transform.localPosition.z <= 0f)
            {
                pravaymetka.transform.position = new Vector3(pravaymetka.transform.position.x, pravaymetka.transform.position.y + razmercolider / 2 - 1.5f, pravaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = pravaymetka.transform.position;
            }
            if (transform.localPosition.z > 0f)
            {
                levaymetka.transform.position = new Vector3(levaymetka.transform.position.x, levaymetka.transform.position.y + razmercolider / 2 - 1.5f, levaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);
                
                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = levaymetka.transform.position;
            }
        }

        // The same as the first test with the x comparison reversed.
        if (transform.localPosition.z < -0.5f)
        {
            if (transform.localPosition.x <= 0)
            {
                pravaymetka.transform.position = new Vector3(pravaymetka.transform.position.x, pravaymetka.transform.position.y + razmercolider / 2 - 1.5f, pravaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = pravaymetka.transform.position;
            }
            if (transform.localPosition.x > 0)
            {
                levaymetka.transform.position = new Vector3(levaymetka.transform.position.x, levaymetka.transform.position.y + razmercolider / 2 - 1.5f, levaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = levaymetka.transform.position;
            }
        }

        // On this side, a non-negative z uses the right marker and a negative z uses the left.
        if (transform.localPosition.x < -0.5f)
        {
            if(transform.localPosition.z >= 0f)
            {
                pravaymetka.transform.position = new Vector3(pravaymetka.transform.position.x, pravaymetka.transform.position.y + razmercolider / 2 - 1.5f, pravaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = pravaymetka.transform.position;
            }
            if (transform.localPosition.z < 0f)
            {
                levaymetka.transform.position = new Vector3(levaymetka.transform.position.x, levaymetka.transform.position.y + razmercolider / 2 - 1.5f, levaymetka.transform.position.z);

                GameObject platforma = Instantiate(platformPrefab);

                platforma.transform.SetParent(bashny.transform);

                platforma.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
                platforma.transform.localEulerAngles = transform.localEulerAngles;
                platforma.transform.position = levaymetka.transform.position;
            }
        }




        // Steps run from i = 2 while i < razmercolider + 6. A height of 4 yields eight steps at
        // local y 1.2 to 5.4, spaced 0.6 apart.
        for (int i = 2; i < (razmercolider + 6); i++)
        {
            GameObject spawnuemiyStupen = Instantiate(stupen);
            spawnuemiyStupen.transform.SetParent(transform);
            spawnuemiyStupen.transform.localPosition = new Vector3(0, 0.6f * i, 0);
            spawnuemiyStupen.transform.localScale = new Vector3(7, 7, 55);
            spawnuemiyStupen.transform.localEulerAngles = stupen.transform.localEulerAngles;
            
            // Destroy removes only this component, and not until the end of the frame, so the loop
            // still spawns every step.
            Destroy(this);
        }

    }
}
