/*
 * Opens a crafting screen for this area's recipe list. Activate stores the list in player data,
 * pauses the game, hides the playing panel and shows the inventory panel with its craft window in
 * place of the inventory window. Leaving the trigger resets the recipe list to None.
 */
using UnityEngine;

public class CraftArea : MonoBehaviour
{
    public RecipeList recList;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Deactivate();
        }
    }

    public void Activate()
    {
        GameController.Instance.playerData.recList = recList;
        GameController.Instance.SetPause(true);
        GameController.Instance.playingPanel.SetActive(false);
        GameController.Instance.inventoryPanel.SetActive(true);
        GameController.Instance.craftwindow.SetActive(true);
        GameController.Instance.inventorywindow.SetActive(false);
    }

    public void Deactivate()
    {
        GameController.Instance.playerData.recList = RecipeList.None;
    }
}
