/*
 * Nothing but a public isActive flag, true by default.
 */
using UnityEngine;

public class rotateTurrel : MonoBehaviour
{
    public bool isActive = true;
}
