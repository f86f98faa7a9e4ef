/*
 * Each frame casts a ray from the camera and shows the info label over a recognised object. On E
 * it either calls Interact with the held item name or moves the object into the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInteraction : MonoBehaviour
{
    public List<ItemSpritePair> itemSprites;
    public InventoryFolder inventoryFolder;
    public InfoCanvas infoCanvas;
    public float interactDistance = 3f;
    string curItem = "";

    public string GetCurItem()
    {
        return curItem;
    }

    public void SetCurItem(string name)
    {
        curItem = name;
    }

    void Update()
    {
        Transform view = Camera.main.transform;
        Interactables interactable = null;
        ItemSpritePair item = null;
        if (Physics.Raycast(view.position, view.forward, out RaycastHit hit, interactDistance))
        {
            interactable = hit.collider.GetComponent<Interactables>();
            // Pickups are known by the hit object's name matching an itemSprites entry.
            item = itemSprites.Find(pair => pair.itemName == hit.collider.name);
        }

        infoCanvas.gameObject.SetActive(interactable != null || item != null);
        if (interactable == null && item == null)
            return;

        // hit is only read once the ray hit something, since both lookups stay null otherwise.
        infoCanvas.transform.position = hit.collider.transform.position + Vector3.up;
        infoCanvas.itemName.text = interactable != null ? interactable.objectName : item.itemName;
        if (!Input.GetKeyDown(KeyCode.E))
            return;

        // An Interactables gets Interact with the held item; otherwise the object is a pickup,
        // hidden only when the folder accepts it.
        if (interactable != null)
            interactable.Interact(GetCurItem());
        else if (inventoryFolder.TryAddItem(item.itemName, item.itemSprite, hit.collider.gameObject))
            hit.collider.gameObject.SetActive(false);
    }
}
