/*
 * Fills a UI Image in proportion to a current value over a maximum. SetCurrent and SetMax take
 * integers, and the fill is refreshed both on each set and every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class StatBar : MonoBehaviour
{

    public int pcur;
    public int pmax;
    public GameObject BarIndicator;
    public GameObject BarBack;

    float dx;

    public Image indicatorImage;
    public Color barColor = Color.white;
    void Awake()
    {
        indicatorImage = BarIndicator.GetComponent<Image>();
        indicatorImage.color = barColor;
    }

    /// <summary>
    /// The value is clamped to 0..pmax before the fill ratio is computed. For example, 150 with a
    /// max of 100 is stored as 100 and gives a fill of 1.
    /// </summary>
    public void SetCurrent(int value)
    {
        if (value < 0)
        {
            pcur = 0;
        }
        else if (value > pmax)
        {
            pcur = pmax;
        }
        else
        {
            pcur = value;
        }
        dx = (float)pcur / pmax;
        if (dx > 1)
        {
            dx = 1;
        }
        else if (dx < 0)
        {
            dx = 0;
        }

        indicatorImage.fillAmount = dx;
    }
    /// <summary>
    /// Values of zero or less are ignored, so the previous maximum is kept.
    /// </summary>
    public void SetMax(int value)
    {
        if (value > 0)
        {
            pmax = value;
        }
    }

    void Update()
    {
        // The fill is recomputed every frame from pcur and pmax, so direct edits to these public
        // fields also show up.
        dx = (float)pcur / pmax;
        if (dx > 1)
        {
            dx = 1;
        }
        else if (dx < 0)
        {
            dx = 0;
        }
        indicatorImage.fillAmount = dx;
    }
}
