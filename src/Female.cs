/*
 * Pulls this object toward its parent's local origin while facing it, then parks it at a fixed
 * offset and sets the unjump flag.
 */
using UnityEngine;

public class Female : MonoBehaviour {
    
    public GameObject nest;
    public Animator an;

    bool moving = true;

    float velosity = 2;

    public Vector3 initPosition;

	void Start () {
        nest  = transform.parent.gameObject; 
        initPosition = transform.localPosition;
        an.SetTrigger("jump");
        
    }
	
	void Update () {

        if(transform.localPosition.magnitude > 0.5f)
        {
            // Shrinking the offset by a fraction slows the approach; at 60 fps each frame cuts
            // about 3% of it.
            transform.localPosition -= transform.localPosition * velosity * Time.deltaTime;
            transform.LookAt(nest.transform);
        }else
        {
            transform.localPosition = new Vector3(0,0, -0.353f);
            an.SetBool("unjump",true) ;
        }

	}
}
