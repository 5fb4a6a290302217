/*
 * Handles menu and scene buttons and keeps the saved level number within range. Level, restart and
 * menu actions load scenes by build index or by the active scene's name. Both the menu button and
 * the Escape key create the same menu prefab as a child of the screen object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class button : MonoBehaviour
{
    public int nomer;
    public GameObject menuprefab;
    public GameObject ekran;
    // Start is called before the first frame update
    void Start()
    {
        nomer = PlayerPrefs.GetInt("nomerurovny");
        // Any saved value above 5 wraps to 0 and is written back, so later readers see at most 5.
        if (nomer > 5)
        {
            nomer = 0;
        }
        PlayerPrefs.SetInt("nomerurovny", nomer);
    }

    public void otcritMenu()
    {
        Debug.Log("rab");
        var menusozd = Instantiate(menuprefab);
        // SetParent keeps world values by default, so the following lines reset scale and local
        // position to the expected layout.
        menusozd.transform.SetParent(ekran.transform);
        menusozd.transform.localScale = new Vector3(1, 1, 1);
        // Each call creates a new menu, so repeated presses stack copies.
        menusozd.transform.localPosition = new Vector3(0, 200, 0);

    }

    public void restartpressed()
    {
        // Reloading by name restarts the current level from its initial state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void startpressed()
    {
        // Scene index 1 is the play scene, and index 0 below is the menu.
        SceneManager.LoadScene(1);
    }
    public void menuPressed()
    {
        SceneManager.LoadScene(0);
    }
    public void exitPressed()
    {
        Application.Quit();
    }

    public void ocenitPressed()
    {
        // Opens the app's store page in the platform browser.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zaltavan.zabeigol");
    }

    // Update is called once per frame
    void Update()
    {
        // Creates another menu on each Escape press, even if one is already open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            var menusozd = Instantiate(menuprefab);
            menusozd.transform.SetParent(ekran.transform);
            menusozd.transform.localScale = new Vector3(1, 1, 1);
            menusozd.transform.localPosition = new Vector3(0, 200, 0);
        }
    }
}
