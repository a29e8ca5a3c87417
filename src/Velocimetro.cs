/*
 * Turns the PlayerBus Rigidbody's speed into a needle angle on the first child while
 * TruckController.motorPrendido is set, and otherwise eases the needle back to 90.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Velocimetro : MonoBehaviour
{
    Rigidbody truckRb;
    RectTransform aguja;
    float angle;

	// Use this for initialization
	void Start ()
    {
       aguja = transform.GetChild(0).GetComponent<RectTransform>();
       truckRb = GameObject.FindWithTag("PlayerBus").transform.root.GetComponent<Rigidbody>();
    }
	
	void FixedUpdate ()
    {
        if(TruckController.motorPrendido)
        {
            // A speed of 10 gives -50 + 90 = 40 degrees; at 36 or more the angle reaches the -90
            // limit.
            angle = (-truckRb.velocity.magnitude * 5) + 90;

            angle = Mathf.Clamp(angle, -90f, 90f);

            aguja.rotation = Quaternion.Euler(0, 0, angle);
        }
        else
        {
            // With the engine off, the angle moves a little toward 90 on each step instead of
            // jumping there.
            angle = Mathf.Lerp(angle, 90, Time.deltaTime);
        }

        aguja.rotation = Quaternion.Euler(0, 0, angle);
    }
}
