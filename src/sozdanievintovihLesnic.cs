/*
 * Waits about 0.3 seconds, then spawns spiral stair prefabs at whichever of the two markers are
 * set, if this object is less than 100 units above its tower's origin, and removes this script.
 */
using UnityEngine;

public class sozdanievintovihLesnic : MonoBehaviour {
	public GameObject vintovLesnicaPrefab;
	public GameObject vintovLesnicaPrefab2;
	public GameObject vintovLesnicaPrefab3;

	public GameObject tochkaSozdaniy;
	public GameObject tochkaSozdaniy2;

	public GameObject vintovLesnic;

	public GameObject bashny;

	private float timerSozdaniy;
	// Update is called once per frame
	void Update() {
       
		// The parent tower is re-read every frame until sozdat runs.
		bashny = transform.parent.gameObject;

		timerSozdaniy += 1f * Time.deltaTime;
		if(timerSozdaniy>0.3f)
		{
			sozdat();
		}

	}

	void sozdat() {

		if (tochkaSozdaniy && transform.position.y < bashny.transform.position.y + 100) {
            
			vintovLesnic = Instantiate(vintovLesnicaPrefab);
			vintovLesnic.transform.SetParent(bashny.transform);
            
			vintovLesnic.transform.localScale = new Vector3(0.074666664f, 0.050909087f, 0.074666664f);

			// Both stairs keep only a y rotation: the first is turned -90 from this object, the
			// second 180.
			vintovLesnic.transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - 90, 0);
			vintovLesnic.transform.position = tochkaSozdaniy.transform.position;
		}
		if (tochkaSozdaniy2 && transform.position.y < bashny.transform.position.y + 100) {
			vintovLesnic = Instantiate(vintovLesnicaPrefab2);
			vintovLesnic.transform.SetParent(bashny.transform);
			vintovLesnic.transform.localScale = new Vector3(0.074666664f, 0.050909087f, 0.074666664f);
			vintovLesnic.transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + 180, 0);
			vintovLesnic.transform.position = tochkaSozdaniy2.transform.position; 
		}
		// Removing the component ends Update, so sozdat runs exactly once.
		Destroy(this);
	}
}
