/*
 * Serializable recipe data: ingredients carry item types with required counts, needItems only have
 * to be present, and LvlNeed is compared with the player's level by RecipesWindow.
 */
using UnityEngine;
[System.Serializable]
public class CraftingIngredient
{
    public ItemType type;
    public int count;
  
}
[System.Serializable]
public class CraftingRecipe 
{
    public string name;
    public RecipeList recList;
    public ItemType result;
    public int resultCount=1;
    public float craftTime = 2;
    public CraftingIngredient[] ingredients;
    public ItemType[] needItems;
    public int LvlNeed;
    
}
