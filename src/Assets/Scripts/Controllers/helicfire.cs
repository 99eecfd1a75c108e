/*
 * Holds just a public isActive flag, set to true when created.
 */
using UnityEngine;

public class helicfire : MonoBehaviour
{
    public bool isActive = true;
}
