/*
 * Lets the player ride a boat. Entering its trigger while the re-entry timer is zero attaches the
 * player, turns off their gravity and head bob, shows the BOATBTN button, and points that button
 * at this boat. While riding, FixedUpdate turns axis input beyond a 0.3 dead zone into force and
 * torque on the boat's Rigidbody, and Update pins the player 0.3 units above it. SetInBoatFalse,
 * reached through the button, releases the player and blocks boarding again for 5 seconds.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

    public float timer;
    public float speed;
    public float speedRot;
    Rigidbody rb;
    public Transform pltr;
    public bool inBoat;
    public GameObject btn;

    public void SetInBoatFalse()
    {
        timer = 5.0f;
        inBoat = false;
        pltr.GetComponent<Rigidbody>().useGravity = true;
        pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
        // Scaling the button to zero hides it without deactivating its object.
        btn.transform.localScale = new Vector3(0f,0f,0f);
    }

    void Awake()
    {
        btn = GameObject.Find("BOATBTN");
        pltr = GameObject.Find("FPSController").transform;
        rb = GetComponent<Rigidbody>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Comparing with exactly 0 works because Update clamps the expired countdown to 0.
        if (col.CompareTag("Player") && timer==0)
        {
            inBoat = true;
            pltr.GetComponent<Rigidbody>().useGravity = false;
            pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
            btn.transform.localScale = new Vector3(1f, 1f,1f);
            // Aligns the player's yaw with the boat's heading while keeping their pitch and roll.
            pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
            btn.GetComponent<BoatBtn>().boat = gameObject;
        }
    }

	void FixedUpdate ()
    {

        if (inBoat)
        {
            if (Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical")) > 0.3f)
            {
                pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
                rb.AddForce(transform.forward * speed * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical"));
            }
            if (Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal")) > 0.3f)
            {
                pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
                rb.AddTorque(transform.up * speedRot * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal"));
            }
        }
	}

    void Update()
    {
        // Counts the re-entry delay down and holds it at 0 once expired.
        if (timer > 0)
        { timer -= Time.deltaTime; }
        else
        { timer = 0; }

        if (inBoat)
        {
            pltr.position = transform.position + new Vector3(0,0.3f,0);

            
        }
        


    }
}
