/*
 * One button in the recipe list. Clicking it shows its recipe in the single RecipeDetails view,
 * and UpdateText sets its label at the end of the frame through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RecipeItem : MonoBehaviour {
    public CraftingRecipe craftingRecipe;

    /// <summary>
    /// Serialized so the button can be assigned in the editor; otherwise the Button on this object
    /// is found on first use.
    /// </summary>
    [SerializeField]
    private Button _button;
    public Button button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponent<Button>();
            }
            return _button;
        }
    }

    private Text _text;
    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }


    public void ItemClick()
    {
        RecipeDetails.Instance.Set(craftingRecipe);
    }

    public void UpdateText(string str)
    {
        StartCoroutine(UpdateTextAfterAFrame(str));
    }
    IEnumerator UpdateTextAfterAFrame(string str)
    {
        yield return new WaitForEndOfFrame();
        text.text = str;
    }
}
