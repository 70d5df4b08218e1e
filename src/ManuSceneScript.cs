/*
 * Main menu: on start it caches and shows a Chartboost interstitial and caches the more-apps page,
 * then each frame raycasts from the assigned camera to highlight and activate the play, more and
 * rate buttons by collider name. Escape quits the application.
 */
using UnityEngine;
using ChartboostSDK;
public class ManuSceneScript : MonoBehaviour
{
	public Camera cam;
    RaycastHit hit;

    Ray ray;

    // Use this for initialization
    void Start()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.showInterstitial(CBLocation.Default);
        Chartboost.cacheMoreApps(CBLocation.Default);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {

            // Release is handled before press, so on the frame the button comes up the control
            // under the pointer turns white again and its action runs.
            if (Input.GetMouseButtonUp(0) == true)
            {
                ButtonSelector(hit.collider.name, false);

                if (hit.collider.name == "play")
                {
                    Application.LoadLevel("LevelsScene");
                    
                }
                if (hit.collider.name == "more")
                {
                    Chartboost.showMoreApps(CBLocation.Default);
                }

                if (hit.collider.name == "rate")
                {
                    Application.OpenURL("market://details?id=com.gartera.dev.policedogrubberychase");
                }
            }
            if (Input.GetMouseButtonDown(0) == true)
            {
                ButtonSelector(hit.collider.name, true);
            }

        }

    }
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer s = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
        // Objects without a SpriteRenderer are skipped instead of recolored.
        if (s != null)
        {
            if (pressed == true)
            {
                s.color = Color.gray;
            }
            else
            {
                s.color = Color.white;
            }
        }
    }

}
