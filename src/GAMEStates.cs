using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives pause, fail and finish panels from one static flag, so every instance and scene shares
/// it; resetvalue must clear it before a new level or time stays frozen.
/// </summary>
public class GAMEStates : MonoBehaviour
{
	public GameObject failed;
	public GameObject pause;
	public GameObject complete;
	public GameObject butttons;
	public GameObject loading;
	public static bool ispauseActive;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (ispauseActive) {
			butttons.SetActive (false);
			Time.timeScale = 0;
			AudioListener.volume = 0;
		} 
		else {
			butttons.SetActive (true);
			AudioListener.volume = 1;
			Time.timeScale = 1;
		}
		// Escape toggles on button visibility, which Update already forced to match the flag this
		// frame.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (butttons.activeSelf) {
				ispause (true);
			} else {
				ispause (false);
			}
		}
				
				
		
	}
	public void ispause (bool paused)
	{
		if (paused == true) {
			pause.SetActive (true);
			ispauseActive = true;
	 
		} else {
			 
			butttons.SetActive (true);
			pause.SetActive (false);
			ispauseActive = false;
		}
	}
	public void isfailed ()
	{
		butttons.SetActive (false);
		ispauseActive = true;
		failed.SetActive (true);
	}
	public void isfinish ()
	{
 
		if (Application.loadedLevelName != "Level6") {
					
						// Stores the highest finished level's number (Level1 is build index 2)
						// under "opl", the index of the next level's button; Level6 never updates it.
						if (PlayerPrefs.GetInt ("opl") < Application.loadedLevel - 1)
								PlayerPrefs.SetInt ("opl", Application.loadedLevel - 1);
				}
	butttons.SetActive (false);
		ispauseActive = true;
		complete.SetActive (true);
	}
	public void resetvalue ()
	{
	ispauseActive = false;
	}
	
	 
}
