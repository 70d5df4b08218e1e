/*
 * Wandering character: it starts facing one of four random directions, walks forward with a
 * CharacterController, and turns randomly left or right whenever something lies within 10 units
 * ahead. Speed depends on whether the Animator's controller is the assigned run controller.
 */
using UnityEngine;

public class charterscript : MonoBehaviour
{

    public RuntimeAnimatorController run;

    Animator myAnimator;
    CharacterController cc;

    Transform my;
    RaycastHit hit;
    void Start()
    {
        myAnimator = GetComponent<Animator>();
        cc = GetComponent<CharacterController>();

        my = transform;

        // Integer Random.Range excludes the upper bound, so x is 0 to 3; every branch also zeroes
        // x and z rotation.
        int x = Random.Range(0, 4);
        if (x == 0)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y + 90, 0);
        }
        else if(x ==1)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y -90, 0);
        }
       else  if (x == 2)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y + 180, 0);
        }
       else  if (x == 3)
        {
            my.eulerAngles = new Vector3(0, my.eulerAngles.y , 0);
        }
 
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        if (myAnimator.runtimeAnimatorController == run)
        {
            cc.Move(forward * 6 * Time.deltaTime);
        }
        else
        {
            cc.Move(forward * 2 * Time.deltaTime);
        }
       
        Debug.DrawRay(transform.position + transform.up * 0.5f, forward, Color.red);

        // The ray starts half a unit above the pivot and is cast each frame, so turning repeats
        // while any collider stays in range.
        if (Physics.Raycast(transform.position + transform.up * 0.5f, forward, out hit, 10))
        {

            if (hit.collider != null)
            {
				int x = Random.Range(0, 2);
				if (x == 0)
				{
					my.eulerAngles = new Vector3(0, my.eulerAngles.y + 90, 0);
				}else
				{
					my.eulerAngles = new Vector3(0, my.eulerAngles.y -90, 0);
				}
            }
        }
    }

  
}
