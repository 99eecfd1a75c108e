/*
 * StartFade sets alpha to 1, and each frame Update lowers it by 2 per unscaled second, so an image
 * fades out in 0.5 seconds even while time scale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Faderr : MonoBehaviour {

    Image img;
    float t;

    public void StartFade()
    {
        t = 1f;
    }

    void Awake () {
        img = GetComponent<Image>();
    }
	
	void Update () {
	    t-=2f*Time.unscaledDeltaTime;
        img.color = new Color(img.color.r, img.color.g, img.color.b, t);
    }
}
