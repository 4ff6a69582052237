/*
 * Button in the recipe grid that holds one CraftingRecipe; clicking it passes the recipe to
 * RecipeDetails for display. The button falls back to this object's own Button when none is
 * serialized.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RecipeItem : MonoBehaviour
{
    public CraftingRecipe craftingRecipe;
    [SerializeField]
    private Button _button;
    Text _text;
    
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

    public void ItemClick() //OnClick
    {
        RecipeDetails.Instance.Set(craftingRecipe);

    }


    public void UpdateText(string str)
    {
        // StartCoroutine needs this object to be active. The text is set only at the end of the
        // current frame.
        StartCoroutine(UpdateTextAfterAFrame(str));
    }

    private IEnumerator UpdateTextAfterAFrame(string str)
    {
        yield return new WaitForEndOfFrame();
        text.text = str;
    }
}
