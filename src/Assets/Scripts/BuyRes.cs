/*
 * Shop entry: Awake fills its image and labels from inspector values. When scores cover the cost,
 * BuyR adds count copies of itemt through LootTheItem, deducts the cost, and calls UpdSc on sc1
 * and sc2.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyRes : MonoBehaviour {
    public GameController gc;

    public Image imgRes;
    public Text txtRes;
    public Text txtCount;
    public Text txtCost;

    public ItemType itemt;
    public int count;
    public int cost;
    public string txt;
    public Sprite sp;
    void Awake () {
        imgRes.sprite = sp;
        txtRes.text = txt;
        txtCost.text = cost.ToString();
        txtCount.text = "x" + count.ToString();
    }
    public void BuyR()
    {
        // Equal scores are enough: with 50 points and a cost of 50, the purchase goes through and
        // leaves 0.
        if(gc.scores >= cost)
        {
            for (int i = 0; i < count; i++)
            {
                gc.LootTheItem(itemt);
            }
            gc.scores -= cost;
            gc.sc1.UpdSc();
            gc.sc2.UpdSc();
        }
    }
}
