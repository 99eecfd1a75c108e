/*
 * Ends the game through the GameController singleton. Death clears the active flag; then both
 * Death and Win show their screen and pause the game. When a collider with a LootItem enters or
 * leaves the trigger, that collider goes to ProcessLoot with true or false.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public bool isActive = true;
    public int money;

    public void Death()
    {
        isActive = false;
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.SetPause(true);
    }

    public void Win()
    {
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.SetPause(true);
    }

    // Loot in range shows the loot button
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<LootItem>() != null)
        {
            GameController.Instance.ProcessLoot(other, true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<LootItem>() != null)
        {
            GameController.Instance.ProcessLoot(other, false);
        }
    }
}
