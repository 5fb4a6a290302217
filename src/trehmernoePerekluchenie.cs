/*
 * Toggles the main camera between perspective and orthographic, scaling this object to 3 or 1.5 to
 * match.
 */
using UnityEngine;

public class trehmernoePerekluchenie : MonoBehaviour {
	bool odinraz;
	public void perekluchenie() {
		if (Camera.main.orthographic && !odinraz) {
			transform.localScale = new Vector3(3, 3, 1);
			Camera.main.orthographic = false;
			Camera.main.GetComponent<kamera>().smechenY = 1;
			// odinraz keeps the second branch from switching back within the same call.
			odinraz = true;
		}
		if (!Camera.main.orthographic && !odinraz) {
			transform.localScale = new Vector3(1.5f, 1.5f, 1);
			Camera.main.orthographic = true;
			Camera.main.GetComponent<kamera>().smechenY = 1;
			odinraz = true;
		}
		odinraz = false;
	}
	void Update() {
	   
	}
}
