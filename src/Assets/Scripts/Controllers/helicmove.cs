/*
 * Only carries a public isActive flag that starts out true.
 */
using UnityEngine;

public class helicmove : MonoBehaviour
{
    public bool isActive = true;
}
