/*
 * Every frame, writes GameController's playerLVL into this object's Text. The GameController is
 * found by the object name "GameController" in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLevel : MonoBehaviour
{
    public GameController gc;
    Text txt;

    void Awake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        txt = GetComponent<Text>();
    }

    void Update()
    {
        txt.text = gc.playerLVL.ToString();
    }
}
