/*
 * Forwards the UI button press to the boat recorded at boarding, releasing the player from it.
 */
using UnityEngine;

public class BoatBtn : MonoBehaviour {

    public GameObject boat;

    public void SkipBoat()
    {
        if (boat != null)
        {
            boat.GetComponent<Boat>().SetInBoatFalse();
            
        }
    }
}
