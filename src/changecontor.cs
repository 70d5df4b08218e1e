/*
 * Holds three animator controllers set in the Inspector and caches this object's Animator when it
 * starts.
 */
using UnityEngine;

public class changecontor : MonoBehaviour
{
public RuntimeAnimatorController walk;
public RuntimeAnimatorController run;
public RuntimeAnimatorController jump;

Animator myAnimator;
	void Start ()
    {
        myAnimator = GetComponent<Animator>();
     
	}
	
	// Update is called once per frame
	void Update ()
    {

        
    }
}
