/*
 * Starts analytics collection only after the player agrees, and remembers that agreement in
 * PlayerPrefs. Start waits for service initialisation, then skips the consent prompt if a stored
 * value of 1 is found.
 */
using Unity.Services.Analytics;
using Unity.Services.Core;
using UnityEngine;

public class analiticaUnity : MonoBehaviour
{
    int proverkaSoglasiy;
    public GameObject obektSoglasiy;
    // Start is called before the first frame update
    async void Start()
    {
        
        await UnityServices.InitializeAsync();
        // Uses the field's current value, 0 on a fresh object, as the default when no choice has
        // been saved.
        proverkaSoglasiy = PlayerPrefs.GetInt("soglasieIgroka", proverkaSoglasiy);
        if (proverkaSoglasiy == 1)
        {
            ConsentGiven();
            Destroy(obektSoglasiy);
        }

    }

    public void AskForConsentYES()
    {
        proverkaSoglasiy = 1;
        // Saving 1 makes the next launch take the early path in Start and skip the prompt.
        PlayerPrefs.SetInt("soglasieIgroka", proverkaSoglasiy);
        ConsentGiven();
        Destroy(obektSoglasiy);
    }

    public void AskForConsentNO()
    {
        // Refusing consent closes the application, and nothing is saved.
        Application.Quit();
    }

  public void ConsentGiven()
    {
        AnalyticsService.Instance.StartDataCollection();
    }



}
