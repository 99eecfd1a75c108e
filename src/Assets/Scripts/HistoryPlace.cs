/*
 * One-shot trigger: the first time the player enters, it asks the GameController to play the
 * phrase for itemType.
 */
using UnityEngine;

public class HistoryPlace : MonoBehaviour
{

    public ItemType itemType;
    public bool isPlayed;

    void Start()
    {

    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider coll)
    {

        // Unity still sends trigger messages to disabled components, so isPlayed is what stops a
        // repeat.
        if (coll.CompareTag("Player") && !isPlayed)
        {
            GameController.Instance.PlayItemPhrase(itemType);
            isPlayed = true;
            this.enabled = false;
        }
    }

}
