/*
 * A component whose only state is a public isActive flag, initially true.
 */
using UnityEngine;

public class fireturrel : MonoBehaviour
{
    public bool isActive = true;
}
