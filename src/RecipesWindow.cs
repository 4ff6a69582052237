/*
 * Lists the recipes of one RecipeList category as RecipeItem buttons in a grid, selects the first
 * of them, and tints each one by whether the player can craft it. OnEnable builds the list from
 * the player's current recList. UpdateAvailability checks backpack counts, required items and the
 * player's level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RecipesWindow : MonoBehaviour
{
    private static RecipesWindow _instance;

    public static RecipesWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
            }
            return _instance;
        }
    }


    public GameObject recipeItemPrefab;
    public Transform recipesGridTrf;

    public List<RecipeItem> recipeItems;
    private bool isStarted;
    private bool isInitialized;

    public Color activeColor = Color.white;
    public Color inactiveColor = Color.gray;

    void Start()
    {

        isStarted = true;

    }
    public void DeleteChildrens(Transform tr) {
        foreach (RecipeItem r in tr.GetComponentsInChildren<RecipeItem>()) Destroy(r.gameObject);

    }
    void OnEnable()
    {
        changeReclist(GameController.Instance.playerData.recList);
    }
    /// <summary>
    /// The argument is not used; the player's recList name is passed on instead.
    /// </summary>
    public void changeReclist(RecipeList recipetype) {
        
        changeReclist(GameController.Instance.playerData.recList.ToString());
        
  
    }
    public void changeReclist(string recipetype)
    {
        // A name that matches no RecipeList value falls back to None.
        RecipeList res = RecipeList.None;
        foreach (RecipeList r in System.Enum.GetValues(typeof(RecipeList))) {
            if (recipetype==r.ToString()) {
                res = r;
                break;
            }
        }
        
        // Destroy takes effect at the end of the frame, so old items linger until then; they are
        // not in the new list.
        DeleteChildrens(recipesGridTrf);
        {

            // While isInitialized is false, each call builds a fresh list from every recipe in the
            // chosen category.
            if (!isInitialized)
            {
                recipeItems = new List<RecipeItem>();
                foreach (CraftingRecipe r in ItemsSetup.Instance.recipes)
                {
                    if (r.recList == res)
                    {
                        RecipeItem ritem = Instantiate(recipeItemPrefab).GetComponent<RecipeItem>();
                        ritem.craftingRecipe = r;
                        ritem.transform.SetParent(recipesGridTrf, false);
                        // Label example: result name "Axe" with LvlNeed 2 gives "Axe LVL 2"; the
                        // label is also prefixed to the object name.
                        ritem.text.text = ItemsSetup.Instance.GetName(r.result) + " LVL "+ r.LvlNeed.ToString();
                        ritem.name = ritem.text.text + ritem.name;
                        recipeItems.Add(ritem);
                    }
                }
            }


            if (recipeItems != null && recipeItems.Count > 0)
            {

                // Selecting the first recipe fills the details panel; an empty category leaves it
                // unchanged.
                recipeItems.First().ItemClick();
            }
            UpdateAvailability();
        }
    }


    /// <summary>
    /// Expects recipeItems to have been built by changeReclist. A recipe with no ingredients passes
    /// the first check.
    /// </summary>
    public void UpdateAvailability()
    {
        foreach (var e in recipeItems)
        {
            bool needIngredients = true;
            foreach (var item in e.craftingRecipe.ingredients)
                if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(item.type) ||
                    item.count > InventoryBackpack.Instance.itemsDictionary[item.type].count)
                {
                    needIngredients = false;
                    break;
                }
            if (needIngredients)
            {
                foreach (var item in e.craftingRecipe.needItems)
                {
                    var isItem = InventoryBackpack.Instance.HaveItem(item);
                    bool isWeapon = (GameController.Instance.weaponController.GetNumber(item)>= 0);
                    bool haveObjct = (GameController.Instance.playerController.GetCraftingObject(item) >= 0);

                    // Each required item passes when it is both in the backpack and a known
                    // weapon, or when the player owns it as a crafting object; it is checked only
                    // after all ingredients pass.
                    if (!isItem || !isWeapon)
                        if (!haveObjct) { needIngredients = false; break; }
                }
            }

            // The player's level must be at least LvlNeed.
            var isLvlCorrect = !(GameController.Instance.playerData.playerLVL < e.craftingRecipe.LvlNeed);
            needIngredients = needIngredients && isLvlCorrect;
            var button = e.button;
            {
                var buttonColors = button.colors;
                {
                    Sprite checkIng = e.GetComponent<Image>().sprite;
                    // Normal and highlighted colours are set alike, so hovering does not change
                    // the tint.
                    buttonColors.normalColor =
                        (!needIngredients) ? this.inactiveColor : this.activeColor;
                    buttonColors.highlightedColor = buttonColors.normalColor;
                    button.colors = buttonColors;

                }
            }
        }
    }
   
}
