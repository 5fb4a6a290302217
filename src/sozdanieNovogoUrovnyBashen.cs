/*
 * When Igrok enters the trigger, spawns a tower 110 units higher, then removes the collider and
 * this script so it fires once.
 */
using UnityEngine;

public class sozdanieNovogoUrovnyBashen : MonoBehaviour {
	public GameObject bashnyPrefab;

	void OnTriggerEnter(Collider kasanieGraniciIgrokom) {
		if (kasanieGraniciIgrokom.name == "Igrok") {
			var novayaBashnya = Instantiate(bashnyPrefab);
			novayaBashnya.transform.position = new Vector3(0, transform.position.y + 110, 0);
			Destroy(GetComponent<BoxCollider>());
			Destroy(this);
		}
	}
}
