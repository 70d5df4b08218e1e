/*
 * Counts timever down by frame time, shows it as mm:ss, and calls GAMEStates.isfailed once it
 * reaches zero.
 */
using UnityEngine;

public class time : MonoBehaviour {

public float timever;
public TextMesh timetext;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        timever -= Time.deltaTime;
        // The cast applies before division: 125.7 becomes 125, so min 2, sec 5, shown 02:05.
        int min = (int)timever / 60;
        int sec = (int)timever % 60;

        if (timever > 0)
        {
            timetext.text = string.Format("{0:00}:{1:00}", min, sec);
        }
        else
        {
            GetComponent<GAMEStates>().isfailed();
        }

        if (timever < 10)
        {
            timetext.color = Color.white;
        }


	}
}
