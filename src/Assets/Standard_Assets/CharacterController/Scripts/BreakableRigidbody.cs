/*
 * Reacts to collisions whose relative speed exceeds 1 unit per second.
 */
using UnityEngine;

public class BreakableRigidbody : MonoBehaviour {
    public float force;
   

    void OnCollisionEnter(Collision coll)
    {
        if (coll.relativeVelocity.magnitude > 1f)
        {
            
        }
    }
}
