/*
 * Drifts the object along its local z, reversing its speed every 4 to 8 seconds at random.
 */
using UnityEngine;

public class scriptvozdushnieSkali : MonoBehaviour {

	private float timerizmeneniyVisoti;
	public float skorost;

	void Start() {
		
	 skorost = 0.1f;

        if (transform.position.z > 5)
        {
            Destroy(gameObject);

        }
        if (transform.position.z < -5)
        {
			Destroy(gameObject);
        }
	}

	void Update() {
		timerizmeneniyVisoti -= 1f * Time.deltaTime;
		// The timer starts at zero, so the very first frame already flips skorost to -0.1.
		if (timerizmeneniyVisoti < 0) {
			timerizmeneniyVisoti = Random.Range(4f, 8f);
			skorost *= -1;
		}
		transform.Translate(0, 0, skorost * Time.deltaTime);
	}
}
