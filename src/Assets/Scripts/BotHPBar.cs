/*
 * Floating health bar for an animal: while visible, it sizes a red part to the health fraction and
 * a white part to the remainder, and turns itself to match the camera.
 */
using UnityEngine;

public class BotHPBar : MonoBehaviour {

    public AnimalBotController bot;
    public Transform camTrf;
    public Renderer rend;
    public Transform redBar;
    public Transform whiteBar;
    public float percentage;

    void Start () {
        if (bot == null) {
            bot = GetComponentInParent<AnimalBotController>();
        }

        if (camTrf == null) {
            camTrf = Camera.main.transform;
        }

        if (rend == null) {
            rend = GetComponentInChildren<Renderer>();
        }
	}
	
	void Update () {

        if (rend.isVisible) {
            // Three of ten health gives a red scale of 0.3 and a white scale of 0.7.
            percentage = (float)bot.healthCurrent / bot.healthMax;
            redBar.localScale = new Vector3(percentage, redBar.localScale.y, redBar.localScale.z);
            whiteBar.localScale = new Vector3(1-percentage, redBar.localScale.y, redBar.localScale.z);
            // Copying the camera rotation keeps the bar facing the viewer.
            transform.rotation = camTrf.rotation;
        }
	}
}
