using UnityEngine;

public class Shop : MonoBehaviour
{
    public GameController gc;

    void Awake()
    {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
    }

    public void Open()
    {
        gc.sc1.UpdSc();
        gc.sc2.UpdSc();
    }

    // Scores spent and items bought (BuyRes) are kept
    public void SaveShopPrefs()
    {
        gc.SaveAllItems();
    }
}
