/*
 * Spawns, once in Start, either a ladder platform or a turn platform at the cellprisoedineniy
 * marker, parented to this object's parent tower. For a turn platform it passes this object's tag
 * on as sozdatDom or sozdatDom2 to the new object's sozdanielesnicnaplatforme before that
 * component's Start runs.
 */
using UnityEngine;

public class sozdanieplatformpovorot : MonoBehaviour {

	public GameObject platformalestnicaprefab;

	public GameObject platformaprefab;

	public GameObject bashny;
	public GameObject cellprisoedineniy;
	public GameObject perehod;
	public GameObject perehodprefab; 
	public GameObject tochkaPrisoedineniy;

	public GameObject platformalesnica;
	public float randomnoechislo;
	void Start () {
        // The value ends between 1 and 4, so the ladder branch (2 or less) is taken about one time
        // in three.
        randomnoechislo = Random.Range(0.1f,0.4f);
        randomnoechislo *= 10;

        bashny = transform.parent.gameObject;

        if(randomnoechislo<=2)
        {
            platformalesnica = Instantiate(platformalestnicaprefab);
            platformalesnica.transform.SetParent(bashny.transform);
            platformalesnica.transform.localScale = new Vector3(0.074666664f, 0.050909087f, 0.074666664f);

            // The side is read from the prefab's tag here, but from this object's own tag in the
            // turn branch.
            if (platformalestnicaprefab.tag == "lestnPravay")
            {

                platformalesnica.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 90,transform.localEulerAngles.z);
               

                platformalesnica.transform.position = cellprisoedineniy.transform.position;
            }
            if (platformalestnicaprefab.tag == "lestnLevay")
            {

                platformalesnica.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 90, transform.localEulerAngles.z);
                // For a left ladder the marker is first moved 1.62 along its local z, and the
                // marker keeps that move.
                cellprisoedineniy.transform.localPosition = new Vector3(cellprisoedineniy.transform.localPosition.x, cellprisoedineniy.transform.localPosition.y, cellprisoedineniy.transform.localPosition.z+1.62f);
                platformalesnica.transform.position = cellprisoedineniy.transform.position;

            }

        }
        if(randomnoechislo>2)
        {
            GameObject platformaPovorota = Instantiate(platformaprefab);
            if (tag == "lestnPravay")
            {
                // Start on the new object runs later, so these flags are already in place when it
                // decides on a house.
                platformaPovorota.GetComponent<sozdanielesnicnaplatforme>().sozdatDom = true;
            }
            if (tag == "lestnLevay")
            {
                platformaPovorota.GetComponent<sozdanielesnicnaplatforme>().sozdatDom2 = true;
            }

            platformaPovorota.transform.SetParent(bashny.transform);
            platformaPovorota.transform.localScale = new Vector3(0.065f, 0.04f, 0.08f);
            platformaPovorota.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 180, transform.localEulerAngles.z);
            platformaPovorota.transform.position = cellprisoedineniy.transform.position;
        }


	}

}
