/*
 * Shows the tracked object's y position, rounded with Mathf.Round, in a UI Text each frame.
 * Nothing is written while igrokNaScene is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class visotapodemascript : MonoBehaviour
{
    public Text textVisota;

    public GameObject igrokNaScene;

    void Update()
    {
        if (igrokNaScene)
        {
            float visotaIgroka = igrokNaScene.transform.position.y;


            visotaIgroka = Mathf.Round(visotaIgroka);


            textVisota.text = "Height " + visotaIgroka.ToString();
        }
    }
}
