/// <summary>
/// ItemStats plus five float amounts; [Serializable] lets Unity store it inside fields.
/// </summary>
[System.Serializable]
public class FoodStats : ItemStats
{
    public float healingAmount;
    public float energyAmount;
    public float fulnessAmount;
    public float oxygenAmount;
    public float waterAmount;
}
