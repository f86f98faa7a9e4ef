/*
 * Tab toggles the inventory folder once, then further Tab presses are ignored until
 * StopInventoryDelay clears the lock.
 */
using UnityEngine;

public class TempPlayerController : MonoBehaviour
{
    public InventoryFolder inventoryFolder;
    bool inventoryDelay;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab) && !inventoryDelay)
        {
            inventoryFolder.toggleFolder();
            inventoryDelay = true;
        }
    }

    public void StopInventoryDelay()
    {
        inventoryDelay = false;
    }
}
