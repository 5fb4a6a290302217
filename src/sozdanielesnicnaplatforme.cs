/*
 * Decorates one tower platform once, in Start, from random picks: possibly a bush or tree on a
 * marker cell, then either a ladder or a corner platform with an optional house and wire, and
 * finally it may swap itself for a destructible platform. Spawned items are parented to the parent
 * tower, bashny, and ladders or corners appear only while this platform is less than 100 units
 * above the tower's origin. The sozdatDom and sozdatDom2 flags must be set between Instantiate and
 * Start, as sozdanieplatformpovorot does.
 */
using UnityEngine;

public class sozdanielesnicnaplatforme : MonoBehaviour {
	public GameObject lesnicaprefab;
	public float randomnoechislo;
	public GameObject bashny;
	public GameObject[]
		cellpostanofkilesnicIplatform;

	public GameObject[] cellpostanofkidereviev;
	public Vector3 koordinatiLesnici;

	public GameObject[]
		ugolpovorota;

	public GameObject bligniiUgol;
	public GameObject ugolPlatformPrefab;
	public GameObject ugolPlatformPrefabChetirehStoronii;
	public GameObject ugolPlatform;
	public float vtorayDistaciy;
	public float pervayDistaciy;

	public GameObject kustprefab;
	public GameObject derevoprefab;
	public GameObject kustprefab2;
	public GameObject derevoprefab2;
	public  bool sozdatDom;
	public  bool sozdatDom2;

	public GameObject Dom;
	public GameObject domPrefab;
	public GameObject kust;

	public GameObject celprisoedineniyDOMA;
	public GameObject celprisoedineniyDOMA2;
	LineRenderer verevkaBeliy;
	public GameObject provodPrefab;
	public LineRenderer verevka;
	public GameObject platformRazrusheniyPrefab;
	void Start() {
		// randomnoechislo ends between 1 and 6 and steers every later choice: values below 3 pick
		// foliage and the corner branch, 3 and up the ladder.
		randomnoechislo = Random.Range(0.01f, 0.06f);
        randomnoechislo *= 100;
		ugolpovorota = GameObject.FindGameObjectsWithTag("ugol");
        bashny = transform.parent.gameObject;
        // Truncation gives 1 to 13, e.g. 0.0074 * 1000 = 7.4 becomes 7;
        // cellpostanofkilesnicIplatform needs an element at each of those indices.
        int chtoSozdat = (int)(Random.Range(0.001f, 0.013f)*1000);

		// Copied into a field before the marker cells are destroyed below.
		koordinatiLesnici = cellpostanofkilesnicIplatform[chtoSozdat].transform.position;

		// Foliage goes on the tree cell three past chtoSozdat, and only when that cell exists.
		if (chtoSozdat+3 < cellpostanofkidereviev.Length) {
            
            if (randomnoechislo < 0.75f)
            {

                kust = Instantiate(kustprefab);
            }
            if (randomnoechislo > 0.75f && randomnoechislo < 1.5f)
            {

                kust = Instantiate(derevoprefab);
            }

            if (randomnoechislo > 1.5f && randomnoechislo < 2.25f)
            {

                kust = Instantiate(kustprefab2);
            }
            if (randomnoechislo > 2.25f && randomnoechislo < 3f)
            {

                kust = Instantiate(derevoprefab2);
            }
            // No prefab is instantiated above for randomnoechislo of 3 or more, or exactly on a
            // band edge such as 1.5.
            if (kust) {
				kust.transform.SetParent(bashny.transform);
				kust.transform.localScale = new Vector3(4, 4, 3);
				kust.transform.localEulerAngles = new Vector3(kust.transform.localEulerAngles.x, kust.transform.localEulerAngles.y + Random.Range(0, 360), kust.transform.localEulerAngles.z);
				kust.transform.position = new Vector3(cellpostanofkidereviev[chtoSozdat + 3].transform.position.x, cellpostanofkidereviev[chtoSozdat + 3].transform.position.y + 0.3f, cellpostanofkidereviev[chtoSozdat + 3].transform.position.z);
			}
		}

		// All marker cells are removed once their positions have been read, whichever branch ran.
		for (int i = 0; i < cellpostanofkidereviev.Length; i++) {
			Destroy(cellpostanofkidereviev[i]);
		}
		for (int i2 = 0; i2 < cellpostanofkilesnicIplatform.Length; i2++) {
			Destroy(cellpostanofkilesnicIplatform[i2]);
		}

		if (randomnoechislo >= 3 && transform.position.y < bashny.transform.position.y + 100) {

			var lestnica = Instantiate(lesnicaprefab);
			lestnica.transform.SetParent(bashny.transform);
            
            lestnica.transform.localScale = new Vector3(0.06666667f, 0.045454543f, 0.06666667f);
            lestnica.transform.localEulerAngles = transform.localEulerAngles;

			lestnica.transform.position = koordinatiLesnici;
			// Random.Range with ints excludes 16, so the height is 6 to 9 in steps of 0.6; for 12
			// it is 7.2, and centring the collider at 3.6 puts its base on the ladder origin.
			float visotaLestnici = Random.Range(10, 16) * 0.6f;
			lestnica.GetComponent<BoxCollider>().size = new Vector3(0.4f, visotaLestnici, 3);
			lestnica.GetComponent<BoxCollider>().center = new Vector3(0, visotaLestnici / 2, 2);
			
        }

		// Casts one ray each way along the platform's local x to find the corner markers tagged
		// ugol.
		if (randomnoechislo<3 && transform.position.y < bashny.transform.position.y + 100) {
            
			RaycastHit hit1;
            
			if (Physics.Raycast(new Ray(transform.position, transform.right), out hit1)) {
				
				if (hit1.collider.tag == "ugol") {
                    
					pervayDistaciy = Vector3.Distance(transform.position, hit1.collider.transform.position);
                    Debug.Log(hit1.collider);
				}
			}

			RaycastHit hit2;
			if (Physics.Raycast(new Ray(transform.position, -transform.right), out hit2)) {
				if (hit2.collider.tag == "ugol") {
					vtorayDistaciy = Vector3.Distance(transform.position, hit2.collider.transform.position);
                    Debug.Log(hit2.collider);
				}
			}

			// The farther of the two hit corners is kept when distances tie or the first is
			// larger; a ray that met no corner is never the pick.
			if (hit1.collider && hit1.collider.tag == "ugol" && pervayDistaciy >= vtorayDistaciy) {
				bligniiUgol = hit1.collider.gameObject;
			}
			if (hit2.collider && pervayDistaciy < vtorayDistaciy) {
				bligniiUgol = hit2.collider.gameObject;
			}
            
            if (bligniiUgol) {
				// On bashnyKub, randomnoechislo from 1.5 to under 3 picks the four-sided corner
				// platform; other towers always get the plain one.
				if (bashny.name == "bashnyKub") {
			
					if (randomnoechislo < 1.5f) {
						ugolPlatform = Instantiate(ugolPlatformPrefab);
					}
					if (randomnoechislo >= 1.5f) {
						ugolPlatform = Instantiate(ugolPlatformPrefabChetirehStoronii);
					}
				} else {
					ugolPlatform = Instantiate(ugolPlatformPrefab);
				}
                
				ugolPlatform.transform.SetParent(bashny.transform);
                
                ugolPlatform.transform.localScale = new Vector3(0.07466667f, 0.050909087f, 0.07466667f);
				ugolPlatform.transform.localEulerAngles = bligniiUgol.transform.localEulerAngles;
				// The corner platform takes the corner's x, z and rotation, but this platform's
				// height.
				ugolPlatform.transform.position = new Vector3(bligniiUgol.transform.position.x,transform.position.y , bligniiUgol.transform.position.z );
                
                
                // sozdatDom puts a house tagged domprav at celprisoedineniyDOMA2.
                if(sozdatDom)
                {
					Dom = Instantiate(domPrefab);
					Dom.tag = "domprav";
					Dom.transform.SetParent(bashny.transform);
					Dom.transform.localScale = new Vector3(0.07999999f, 0.05454545f, 0.07999999f);
					// All four quadrant branches set the same rotation (y minus 270) and position;
					// if local x or z is exactly 0, none runs and the house stays where
					// Instantiate put it.
					if (transform.localPosition.z > 0) {
						if (transform.localPosition.x > 0) {
							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA2.transform.position;
						}
						if (transform.localPosition.x < 0) {
							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA2.transform.position;
						}
					}
					if (transform.localPosition.z < 0) {
						if (transform.localPosition.x > 0) {

							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA2.transform.position;
						}
						if (transform.localPosition.x < 0) {

							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA2.transform.position;
						}
					}
				}
				// sozdatDom2 does the same with tag domlev at celprisoedineniyDOMA, and also adds
				// a wire.
				if (sozdatDom2) {
					Dom = Instantiate(domPrefab);
					Dom.tag = "domlev";
					Dom.transform.SetParent(bashny.transform);
					Dom.transform.localScale = new Vector3(0.07999999f, 0.05454545f, 0.07999999f);
					if (transform.localPosition.z > 0) {
						if (transform.localPosition.x > 0) {
							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA.transform.position;
						}
						if (transform.localPosition.x < 0) {
							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA.transform.position;
						}
					}
					if (transform.localPosition.z < 0) {
						if (transform.localPosition.x > 0) {

							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA.transform.position;
						}
						if (transform.localPosition.x < 0) {

							Dom.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 270, transform.localEulerAngles.x);
							Dom.transform.position = celprisoedineniyDOMA.transform.position;
						}
					}
					var shnyr = Instantiate(provodPrefab);
					// The wire is a child of this platform, so it is destroyed along with it if
					// the final replacement step runs.
					shnyr.transform.SetParent(transform);
					shnyr.transform.position = transform.position;
					shnyr.transform.localScale = new Vector3(1, 1, 1);
					shnyr.transform.localEulerAngles = Vector3.zero;
					verevka = shnyr.GetComponent<LineRenderer>();
					// Ten points form a shallow V: x runs 3 to 12 in steps of 1 while y falls from
					// 2.2 to 1.8 at x=7, then rises from 1.9 to 2.3; dividing by 10.0f keeps the
					// fractions.
					verevka.positionCount = 10;
					for (int i = 0; i < 5; i++) {
						verevka.SetPosition(i, new Vector3(i + 3, (22 - i) / 10.0f, 0));
					}
					for (int i = 5; i < 10; i++) {
						verevka.SetPosition(i, new Vector3(3 + i, (14 + i) / 10.0f, 0));
					}
				}
			}
		}
		// Random.Range(0.1, 1) exceeds 0.4 about two times in three; then a destructible platform
		// takes this object's position and local rotation and this object is destroyed, while
		// items parented to bashny stay.
		if (Random.Range(0.1f, 1f) > 0.4f) {
			
			{
				var platformaRazrusheniya = Instantiate(platformRazrusheniyPrefab);
				platformaRazrusheniya.transform.SetParent(bashny.transform);
				platformaRazrusheniya.transform.localScale = new Vector3(0.065f, 0.04f, 0.12f);
				platformaRazrusheniya.transform.position = transform.position;
                platformaRazrusheniya.transform.localEulerAngles = transform.localEulerAngles;
                Destroy(gameObject);
			}
		}
	}
}
