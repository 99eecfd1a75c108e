/*
 * When a collider tagged Player enters this trigger, calls Win on the assigned PlayerController.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Portal : MonoBehaviour
{
    public PlayerController playerController;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if(coll.CompareTag("Player"))
        {
            playerController.Win();
        }
    }
}
