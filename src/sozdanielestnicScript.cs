/*
 * Builds a ladder sized by its collider height: stretches both rails, fills in rungs, and below
 * world height 100 spawns another lestnicaPrefab at the top, shifted sideways.
 */
using UnityEngine;

public class sozdanielestnicScript : MonoBehaviour {

	public float razmercolider;
	public GameObject stupen;
	public GameObject polozprav;
	public GameObject polozlev;

	public GameObject lestnicaPrefab;
	void Start() {
		
		name = "lestnica";

		razmercolider = GetComponent<BoxCollider>().size.y;

		// For a collider height of 7.2, the rails get a z scale of 396 and sit 3.96 up.
		polozprav.transform.localScale = new Vector3(10, 10, 30f * (razmercolider + 6));
		polozprav.transform.localPosition = new Vector3(0.5f, 0.3f * (razmercolider + 6), 0);

		polozlev.transform.localScale = new Vector3(10, 10, 30f * (razmercolider + 6));
		polozlev.transform.localPosition = new Vector3(-0.5f, 0.3f * (razmercolider + 6), 0);

		if (transform.position.y < 100) {

			float[] vihodi = new float[] { -2.5f, -2, -1.5f, -1, -0.5f, 0 };
			float[] vihodi2 = new float[] { 2.5f, 2, 1.5f, 1, 0.5f };

			var lestnica = Instantiate(lestnicaPrefab);
			float visotalestnici = transform.position.y + 0.3f * (razmercolider + 6);
			// The next ladder's x comes from the negative offsets when this one sits at positive
			// x, otherwise from the positive ones.
			if (transform.position.x > 0) {
				float vihod = vihodi[Random.Range(0, vihodi.Length)];

				lestnica.transform.position = new Vector3(vihod, visotalestnici, -1.65f);
			} else {
				float vihod2 = vihodi2[Random.Range(0, vihodi2.Length)];
				lestnica.transform.position = new Vector3(vihod2, visotalestnici, -1.65f);

			}
		}


		// For height 7.2, i runs from 2 to 13, giving 12 rungs 0.6 apart from 1.2 to 7.8.
		for (int i = 2; i < razmercolider + 6; i++) {
			
			var spawnuemiyStupen = Instantiate(stupen);
			spawnuemiyStupen.transform.SetParent(transform);

			spawnuemiyStupen.transform.localPosition = new Vector3(0, 0.6f*i, 0);
			spawnuemiyStupen.transform.localScale = new Vector3(7, 7, 55f);
            spawnuemiyStupen.transform.localEulerAngles = stupen.transform.localEulerAngles;
		}

	}
}
