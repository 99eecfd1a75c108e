/*
 * Keeps a health value, starting at 100, and an active flag.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float health = 100f;
    public bool isActive = true;

    public void SetActive(bool on)
    {
        isActive = on;
    }
}
