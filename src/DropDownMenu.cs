/*
 * Popup menu for a market skin item. OpenWindow places it on the clicked item and remembers that
 * item's type. Drop spawns that skin as a bot in front of the player, while Eat puts its material
 * on the player's hands and stores it in PlayerPrefs; both then close this popup and the market
 * window. The inventory actions work on currentPart, which CloseWindow clears.
 */
using UnityEngine;

public class DropDownMenu : MonoBehaviour
{
    private static DropDownMenu _instance;
    InventoryItemPart currentPart;
    
    /// <summary>
    /// Looked up in the scene on first access and cached afterwards.
    /// </summary>
    public static DropDownMenu Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<DropDownMenu>();
            }
            return _instance;
        }
    }

    [Header("References")]
    public GameObject content;   
    public GameObject eatButton;
    public GameObject fastAccessButton;
    public GameObject bagButton;
    public GameObject dropButton;
    public GameObject boxPrefab;

    // Skins
    ItemType skinType;

    public void OpenWindow(MarketItem mi)
    {
        content.SetActive(true);
        
        RectTransform rt = GetComponent<RectTransform>();
        // The rect is grown here and shrunk to zero in CloseWindow, so its size follows the open
        // state.
        rt.sizeDelta = new Vector2(3000,3000);

        transform.position = mi.transform.position;

        eatButton.SetActive(true);
        
        dropButton.SetActive(true);

        // Skins
        skinType = mi.type;
    }

    public void Drop()
    {
        // Spawning under the player and setting local position to forward times two puts the bot
        // two units ahead along the player's facing; unparenting afterwards keeps that world pose.
        GameObject box = Instantiate( ItemsSetup.Instance.GetStats(skinType).prefab, GameController.Instance.playerTransform.position, Quaternion.identity);
        box.transform.SetParent(GameController.Instance.playerTransform);
        box.transform.localPosition = Vector3.forward*2;
        box.transform.localRotation = Quaternion.identity;
        box.transform.SetParent(null);
        
        box.GetComponent<BotController>().botType = skinType;
        
        RandomMaterial rMat =box.GetComponentInChildren<RandomMaterial>();
        
        int startIndex = (int)ItemType.Girl1;
        int currentSkinIndex = (int)skinType;
        
        // The material index is the skin's offset from Girl1: a skin three enum values after Girl1
        // uses mats[3], so skin types must follow Girl1 and stay within the mats list.
        rMat.target.material = rMat.mats[currentSkinIndex-startIndex];
        
        GameController.Instance.saver.botList.Add(box.GetComponent<BotController>());
        
        CloseWindow();
        GameController.Instance.CloseMarketWindow();
    }
    
    /// <summary>
    /// FastAccess, AtTheBag, Use and CheckItem all dereference currentPart, so it must be set
    /// before any of them runs.
    /// </summary>
    public void FastAccess()
    {
        InventoryHotPanel.Instance.AddItem(currentPart.parent);
        CloseWindow();
    }

    public void AtTheBag()
    {
        InventoryHotPanel.Instance.RemoveItem(currentPart.parent, currentPart.count);
        InventoryHotPanel.Instance.UpdateUI();
        CloseWindow();
    }

    public void Use()
    {
        currentPart.UseItem();
        CloseWindow();
    }

    public void Eat()
    {
        GameObject skin = ItemsSetup.Instance.GetStats(skinType).prefab;
            
         RandomMaterial rMat = skin.GetComponentInChildren<RandomMaterial>();
    
        int startIndex = (int)ItemType.Girl1;
        int currentSkinIndex = (int)skinType;
        // Reads the material from the prefab asset itself, with the same Girl1 offset as Drop,
        // without instantiating it.
        Material mat = rMat.mats[currentSkinIndex-startIndex];
        
        foreach(SkinnedMeshRenderer hand in GameController.Instance.hands)
        {                   
            hand.material = mat;
        }
        
        // The chosen skin is kept under the key currentSkin as its enum value.
        PlayerPrefs.SetInt("currentSkin", (int)skinType);
        
        CloseWindow();
        
        GameController.Instance.CloseMarketWindow();
    }

    public void CloseWindow()
    {
        currentPart = null;
        content.SetActive(false);
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(0,0);
    }

    public void CheckItem()
    {
        bool haveItem = InventoryBackpack.Instance.HaveItem(currentPart.type);
        if(!haveItem)
        {
            CloseWindow();
        }
    }

    
}
