/*
 * Writes the GameController's scores into this object's Text whenever UpdSc is called; both are
 * looked up in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class scorrs : MonoBehaviour
{
    public GameController gc;
    Text txt;

    void Awake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        txt = GetComponent<Text>();
    }

    public void UpdSc()
    {
        txt.text = gc.scores.ToString();
    }
}
