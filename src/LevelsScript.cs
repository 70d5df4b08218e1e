/*
 * Level-select screen: unlocks level buttons up to the saved progress index, tints the button
 * under the cursor gray while pressed, and loads the matching scene on release. Button colliders
 * are named "1" to "5" and "back", and those names also serve as lookup keys for ButtonSelector.
 */
using UnityEngine;

public class LevelsScript : MonoBehaviour
{

    Ray ray;

    RaycastHit hit;

    public GameObject[] levels;

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key is missing, so the first entry is always unlocked; with
        // opl = 2, entries 0, 1 and 2 turn white and become clickable, so levels needs at least
        // opl + 1 elements.
        int opl = PlayerPrefs.GetInt("opl");
        for (int i = 0; i <=opl; i++)
        {
            levels[i].GetComponent<SpriteRenderer>().color =Color.white;
            levels[i].GetComponent<BoxCollider>().enabled = true;

        }
        
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("ManuScene");
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {

            if (Input.GetMouseButtonUp(0) == true)
            {
                ButtonSelector(hit.collider.name, false);

                if (hit.collider.name == "1")
                {
                    Application.LoadLevel("Level1");
                }
                if (hit.collider.name == "2")
                {
                    Application.LoadLevel("Level2");
                }
                if (hit.collider.name == "3")
                {
                    Application.LoadLevel("Level3");
                }
				if (hit.collider.name == "4")
                {
                    Application.LoadLevel("Level4");
                }
				if (hit.collider.name == "5")
                {
                    Application.LoadLevel("Level5");
                }

                if (hit.collider.name == "back")
                {
                    Application.LoadLevel("ManuScene");
                }
            }
            if (Input.GetMouseButtonDown(0) == true)
            {
                ButtonSelector(hit.collider.name, true);
            }

        }

    }
    /// <summary>
    /// Looks the button up by name, so the hit collider's name must match a scene object that has a
    /// SpriteRenderer.
    /// </summary>
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer s = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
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
