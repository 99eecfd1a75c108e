/*
 * Flickers a light and tracks when the player is near a fire. A disabled instance marks an unlit
 * fire the player can kindle, and an enabled one marks a lit fire they can cook at.
 */
using UnityEngine;

public class FireLightScript : MonoBehaviour
{
    public Light fireLight;

    public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;

    private float random;

    public GameObject[] fireObjects;

    public Collider botBorder;

    /// <summary>
    /// Enabling the script turns on its fire objects and the bottom border.
    /// </summary>
    void OnEnable()
    {
        foreach (GameObject go in fireObjects) go.SetActive(true);
        botBorder.gameObject.SetActive(true);
    }

    void Update()
    {
        // A new random x each frame makes the Perlin sample jump rather than drift smoothly, which
        // gives the flicker.
        random = Random.Range(0.0f, 150.0f);

        float noise = Mathf.PerlinNoise(random, Time.time);
        // Lerp clamps noise to 0..1, so intensity stays between min and max; with the defaults,
        // noise 0.5 gives 0.375.
        fireLight.intensity = Mathf.Lerp(minIntensity, maxIntensity, noise);
    }

    void OnTriggerEnter(Collider coll)
    {
        if(coll.CompareTag("Player"))
        {
            // Unity still sends trigger messages to a disabled component, so the enabled state
            // tells an unlit fire from a lit one.
            if(!this.enabled)
            {
                GameController.Instance.canKindleFire = true;
                // This reference is not cleared on exit; only the kindle flag is.
                GameController.Instance.fireInRange = this;
            }
            else
            {
                GameController.Instance.canCook = true;
                if (GameController.Instance.CookButton != null) GameController.Instance.CookButton.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            if (!this.enabled)
            {
                GameController.Instance.canKindleFire = false;
            }
            else
            {
                GameController.Instance.canCook = false;
                if (GameController.Instance.CookButton != null) GameController.Instance.CookButton.SetActive(false);
            }
        }
    }
}
