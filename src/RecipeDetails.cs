using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chosen recipe: its result, one row for each ingredient and each needed item, and the craft
/// button, which crafts only while every row has enough and the player level is high enough, after
/// the craft cooldown (the game stays paused behind the window).
/// </summary>
public class RecipeDetails : MonoBehaviour
{
    private static RecipeDetails _instance;

    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
            }
            return _instance;
        }
    }

    public GameObject ingredientItemPrefab;
    public Transform ingredientsTrf;
    public Text resultText;
    public Image resultIcon;
    public Button craftButton;

    private CraftingRecipe craftingRecipe;
    private List<IngredientItem> ingredientItems = new List<IngredientItem>();
    private List<IngredientItem> needItems = new List<IngredientItem>();
    private bool canCraft;

    public void Set(CraftingRecipe recipe)
    {
        craftingRecipe = recipe;

        foreach (IngredientItem i in ingredientItems.Concat(needItems)) Destroy(i.gameObject);
        ingredientItems.Clear();
        needItems.Clear();

        resultText.text = ItemsSetup.Instance.GetName(recipe.result) + " x" + recipe.resultCount;
        resultIcon.sprite = ItemsSetup.Instance.GetItemSprite(recipe.result);

        foreach (CraftingIngredient ingr in recipe.ingredients) AddRow(ingredientItems).Set(ingr);
        foreach (ItemType type in recipe.needItems) AddRow(needItems).Set(type);

        UpdateButton();
    }

    private IngredientItem AddRow(List<IngredientItem> list)
    {
        IngredientItem row = Instantiate(ingredientItemPrefab, ingredientsTrf).GetComponent<IngredientItem>();
        list.Add(row);
        return row;
    }

    /// <summary>
    /// Recounts the rows from the backpack, after the player gains or loses items.
    /// </summary>
    public void UpdateCount()
    {
        foreach (IngredientItem i in ingredientItems) i.UpdateCount();
        foreach (IngredientItem i in needItems) i.UpdateContains();

        UpdateButton();
    }

    private void UpdateButton()
    {
        canCraft = craftingRecipe != null &&
                   GameController.Instance.playerData.playerLVL >= craftingRecipe.LvlNeed &&
                   ingredientItems.Concat(needItems).All(i => i.isEnough);

        craftButton.interactable = canCraft;
    }

    public void Craft() //OnClick
    {
        if (canCraft && !GameController.Instance.cooldown.isCooldown)
        {
            CraftingRecipe recipe = craftingRecipe;
            GameController.Instance.cooldown.StartCooldown(() => GameController.Instance.CraftItem(recipe), GameController.Instance.craftCooldown, false);
        }
    }
}
