/*
 * Turns left-clicks on named colliders, seen through the UI camera, into game actions: resume,
 * restart, return to menu, pause, next level or opening a store link. Each frame it casts a ray
 * from the cursor and, on the frame the button goes down, compares the hit collider's name against
 * fixed strings. Pause and reset go through a GAMEStates component that must sit on this same
 * object.
 */
using UnityEngine;

public class ButtonsRaycasting : MonoBehaviour
{

    Ray ray;

    RaycastHit hit;

    public Camera uicam;

    void Update()
    {

        ray = uicam.ScreenPointToRay(Input.mousePosition);

        // The ray is cast every frame, but actions fire only on the single frame the left button
        // is pressed.
        if (Physics.Raycast(ray, out hit))
        {

            if (Input.GetMouseButtonDown(0) == true)
            {

                if (hit.collider.name == "resume")
                {
                    GetComponent<GAMEStates>().ispause(false);
                }

                if (hit.collider.name == "reply")
                {
                    GetComponent<GAMEStates>().resetvalue();
                    // resetvalue clears game state first, then the active scene is reloaded by
                    // name.
                    Application.LoadLevel(Application.loadedLevelName);
                }

                if (hit.collider.name == "menu")
                {
                    GetComponent<GAMEStates>().resetvalue();
                    Application.LoadLevel("ManuScene");
                    AdController.initAdWithSectionId("YOUR_SECTION_ID",AdController.TYPE_DISPLAY);
                    AdController.loadAd();
                }
                if (hit.collider.name == "pause")
                {
                    AdController.initAdWithSectionId("YOUR_SECTION_ID",AdController.TYPE_DISPLAY);
                    AdController.loadAd();
                    GetComponent<GAMEStates>().ispause(true);
                }
                if (hit.collider.name == "next")
                {
                    GetComponent<GAMEStates>().resetvalue();
                    // Loads the next build index, so level scenes must sit in consecutive order in
                    // the build settings.
                    Application.LoadLevel(Application.loadedLevel + 1);
                }
                if (hit.collider.name == "rate-us")
                {
                    Application.OpenURL("market://details?id=com.gartera.dev.policedogrubberychase");
                }
            
            }
        }
    }
}
