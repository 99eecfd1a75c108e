/*
 * Holds the blur and Animator of this camera object. FinishCamera destroys both of them, if
 * present, and then this component.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.Networking;

public class PlayIntro : MonoBehaviour
{
    public BlurOptimized bo;
    public Animator a;

    void Start()
    {
        bo = GetComponent<BlurOptimized>();
        a = GetComponent<Animator>();
    }
    /// <summary>
    /// Destroy runs at the end of the frame, so the destroyed components are still there for the
    /// rest of the current frame.
    /// </summary>
    public void FinishCamera()
    {
        if (bo != null)
            Destroy(bo);
        if (a != null)
            Destroy(a);
        Destroy(this);
    }
}
