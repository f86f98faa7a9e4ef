/*
 * Keeps a five-slot inventory of item names matched by five UI slots, and slides the panel between
 * two horizontal positions. toggleFolder flips the open state and starts a move; Update steps the
 * panel each frame until it reaches a limit, then clears the delay and notifies the player
 * controller. Slots call back here to equip, unequip or remove items, and the current item name is
 * passed on to PlayerInteraction.
 */
using UnityEngine;

[System.Serializable]
public class ItemSpritePair
{
    public string itemName;
    public Sprite itemSprite;
}

public class InventoryFolder : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Entry i and inventoryItems[i] describe the same item; a null entry marks a free slot.
    /// </summary>
    private string[] inventory= new string[5];
    public ItemDragAndDrop[] inventoryItems= new ItemDragAndDrop[5];

    public float folderSpeed = 5f;
    private bool activated = false;
    private bool isDelaying = false;
    private bool isMoving = false;

    private RectTransform elementRectTransform;
    /// <summary>
    /// Current horizontal offset; it starts at maxChange (closed) and moves toward minChange when
    /// open.
    /// </summary>
    private float change;
    public float minChange= -50f;
    public float maxChange= 30f;

    private float equiptName;

    public AudioSource audioOpen;
    public AudioSource audioClose;
    public AudioSource audioSelect;
    public AudioSource audioDeselect;
    public AudioSource audioDrop;

    void Start()
    {
        elementRectTransform = GetComponent<RectTransform>();
        activated= false;
        elementRectTransform.anchoredPosition = new Vector2(maxChange, 0);
        change = maxChange;
    }

    void Update()
    {
        if(isMoving)
        {
            if(!activated)
            {
                if (change < maxChange)
                {
                    // Moves folderSpeed units per second; with the defaults, going from 30 to -50
                    // covers 80 units and takes about 16 seconds.
                    change += 1 * Time.deltaTime * folderSpeed;
                    elementRectTransform.anchoredPosition = new Vector2(change, 0);
                } else
                {
                    // Snapping to the exact limit removes any overshoot from the last frame's
                    // step.
                    elementRectTransform.anchoredPosition = new Vector2(maxChange, 0);
                    change = maxChange;
                    isDelaying = false;
                    isMoving = false;
                    player.GetComponent<TempPlayerController>().StopInventoryDelay();
                }
            } else
            {
                if (change > minChange)
                {
                    change -= 1 * Time.deltaTime * folderSpeed;
                    elementRectTransform.anchoredPosition = new Vector2(change, 0);
                }
                else
                {
                    elementRectTransform.anchoredPosition = new Vector2(minChange, 0);
                    change = minChange;
                    isDelaying = false;
                    isMoving = false;
                    player.GetComponent<TempPlayerController>().StopInventoryDelay();
                }
            }
        }
    }

    public void toggleFolder()
    {
        // Toggles are ignored while a move runs, because isDelaying stays set until Update reaches
        // a limit.
        if(!isDelaying)
        {
            activated= !activated;
            isDelaying = true;
            isMoving = true;
            if (activated) audioOpen.Play();
            else audioClose.Play();
        }
    }

    public bool TryAddItem(string newItem, Sprite itemSprite, GameObject obj)
    {
        // Fills the first free slot; returns false when all five are taken, so the item is not
        // added.
        for (int i = 0; i < inventory.Length; i++)
        {
            if (inventory[i] == null)
            {
                inventory[i] = newItem;
                inventoryItems[i].InitialiseItem(newItem, itemSprite, obj);
                return true;
            }
        }
        return false;
    }

    public void ItemRemoved(string targetItem)
    {
        audioDrop.Play();
        // Clears the player's current item first if it is the one being removed.
        if (player.GetComponent<PlayerInteraction>().GetCurItem().Equals(targetItem))
            player.GetComponent<PlayerInteraction>().SetCurItem("");

        for (int i = 0; i< inventory.Length; i++)
        {
            if (inventory[i] != null )
            {
                // Only the first slot holding this name is cleared, so duplicate names go one per
                // call.
                if (inventory[i].Equals(targetItem))
                {
                    inventory[i] = null;
                    inventoryItems[i].Disable();
                    return;
                }
            }
        }
    }

    public void UnequipAllItems(ItemDragAndDrop item)
    {
        audioSelect.Play();
        for (int i = 0; i < inventory.Length; i++)
        {
            if (inventory[i] != null)
            {
                inventoryItems[i].GetComponent<ItemDragAndDrop>().UnequipItem();
            }
        }
    }

    public void UnEquipCurrent()
    {
        audioDeselect.Play();
        player.GetComponent<PlayerInteraction>().SetCurItem("");
    }

    public void SetEquipped(string name)
    {
        player.GetComponent<PlayerInteraction>().SetCurItem(name);
    }
}
