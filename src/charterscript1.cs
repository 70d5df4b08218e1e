/*
 * Same wandering walk as charterscript but at a fixed 2 units per second with no Animator: random
 * initial heading, forward movement, and a random 90-degree turn whenever a collider lies within
 * 10 units ahead.
 */
using UnityEngine;

public class charterscript1 : MonoBehaviour {

	CharacterController cc;
	Transform my;
	RaycastHit hit;
	// Use this for initialization
	void Start () {
 cc = GetComponent<CharacterController>();
		
        my = transform;
		
        // x ranges over 0 to 3; case 3 keeps the yaw but, like the other cases, resets pitch and
        // roll to zero.
        int x = Random.Range(0, 4);
        if (x == 0)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y + 90, 0);
        }
        else if(x ==1)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y -90, 0);
        }
        else if(x == 2)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y + 180, 0);
        }
        else if(x == 3)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y , 0);
        }
	}
	
	// Update is called once per frame
	void Update () {
		 Vector3 forward = transform.TransformDirection(Vector3.forward);
       
            cc.Move(forward * 2 * Time.deltaTime);
      
       


        Debug.DrawRay(transform.position + transform.up * 0.5f, forward, Color.red);

        if (Physics.Raycast(transform.position + transform.up * 0.5f, forward, out hit, 10))
        {

            if (hit.collider != null)
            {

                // Even chance of rotating +90 or -90 degrees about the vertical axis.
                int x = Random.Range(0, 2);
                if (x == 0)
                {
                    my.eulerAngles = new Vector3(0, my.eulerAngles.y + 90, 0);
                }
                else
                {
                    my.eulerAngles = new Vector3(0, my.eulerAngles.y - 90, 0);
                }
            
			}
        }
	}
}
