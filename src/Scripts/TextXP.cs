/*
 * Every frame, shows the player's XP as "xp/next" text and fills an image with the progress
 * between the previous and next level thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextXP : MonoBehaviour
{
    public GameController gc;
    Text txt;
    public Image ind;
    void Awake ()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        txt = GetComponent<Text>();
    }
	
	void Update ()
    {
        // The progress is (xp - prev) / (next - prev). For example, prev 100, next 200 and xp 150
        // give a fill of 0.5.
        ind.fillAmount = (float)(gc.playerXP - gc.playerXPtogetLVLprev) / (gc.playerXPtogetLVL - gc.playerXPtogetLVLprev);
        txt.text = gc.playerXP.ToString() + "/" + gc.playerXPtogetLVL.ToString();
    }
}
