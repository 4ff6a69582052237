/*
 * UI row for one recipe requirement, showing an icon, a name and a red or green background.
 * Set(CraftingIngredient) shows "name have/need" from backpack counts and is red when short.
 * Set(ItemType) handles required items: it shows only the name and a line image, and turns green
 * when the item is in the backpack or the player owns it as a crafting object. isEnough mirrors
 * the last colour chosen. Components are found lazily: the child named "Image", this object's own
 * Image, and the first Text in children.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngredientItem : MonoBehaviour
{
    Image _icon;
    Image _bgrImage;
    Text _text;
    public bool isEnough;
    public CraftingIngredient ingredient;
    public ItemType Type;
    string Recname;
    public Image lineImage;

    public Image icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = transform.Find("Image").GetComponent<Image>();
            }
            return _icon;
        }
    }

    public Image bgrImage
    {
        get
        {
            if (_bgrImage == null)
            {
                _bgrImage = GetComponent<Image>();
            }
            return _bgrImage;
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


    public Color greenColor = Color.green;
    public Color redColor = Color.red;


    public void SetIcon(ItemType type)
    {
        SetIcon(ItemsSetup.Instance.GetItemSprite(type));
    }

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }
    /// <summary>
    /// Only returns the item name; callers store it in Recname.
    /// </summary>
    public string SetName(ItemType type)
    {
         return ItemsSetup.Instance.GetStats(type).itemName;
        
        
    }

    /// <summary>
    /// Needs ingredient set first. Example: Recname "Wood", count 3, ingredient.count 5 gives "Wood
    /// 3/5" on red; a count of 5 or more is green.
    /// </summary>
    public void SetCount(int count)
    {
        text.text = string.Format("{0} {1}/{2}",Recname, count,  ingredient.count);

        if (count < ingredient.count)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }
    public void SetCountNeed(int count)
    {
        text.text = Recname;

        // Any non-zero count counts as enough, since required items only need to be present.
        if (count == 0)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }
    public void UpdateCount()
    {
        int count = 0;
        // An item missing from the backpack counts as 0.
        if (InventoryBackpack.Instance.HaveItem(ingredient.type))
        {
            count = InventoryBackpack.Instance.GetItemCount(ingredient.type);
        }
        SetCount(count);
    }
    public void UpdateContains()
    {
        int count = 0;

        if (InventoryBackpack.Instance.HaveItem(Type))
        {
            count = InventoryBackpack.Instance.GetItemCount(Type);
            

        }
        else {
            // A non-negative crafting-object index counts as owning the item, treated as a count
            // of 1.
            if (GameController.Instance.playerController.GetCraftingObject(Type) >= 0)
            {
                count = 1;
            }


        }
        SetCountNeed(count);
    }
    public void SetIngredient(CraftingIngredient ingr) {
        ingredient = ingr;

    }
    public void Set(CraftingIngredient ingr)
    {
        
        Type = ingr.type;
        SetIngredient( ingr);
        SetIcon(ingr.type);
        Recname = SetName(ingr.type);
        
        UpdateCount();
        lineImage.enabled = false;
    }
    public void Set(ItemType ingr)
    {
        Type = ingr;
      
        SetIcon(ingr);
        Recname =SetName(ingr);
       
        lineImage.enabled = true;

        UpdateContains();
    }
    /// <summary>
    /// Leaves Type and Recname unchanged, so the label keeps the name from an earlier Set call.
    /// </summary>
    public void Set(CraftingIngredient ingr, int count)
    {
        
        SetIngredient(ingr);
        SetIcon(ingr.type);
        SetCount(count);
    }

}
