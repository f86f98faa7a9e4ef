/*
 * Drives one inventory slot holding an item's name, icon and world object. A left click toggles
 * equipping: the slot's parent is tinted, the name goes through InventoryFolder and the world
 * object is parented in front of the main camera. A right click drops the object into the world
 * with a physics body and frees the slot. Clicks do nothing until InitialiseItem sets a name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemDragAndDrop : MonoBehaviour, IPointerClickHandler
{
    private RectTransform itemTransform;
    private Vector3 initialPosition;

    public string ItemName { get; private set; }
    public bool equipped = false;
    public GameObject inventoryManager;
    public Transform mainCamera;
    public float distanceFromCam = 2;
    public Sprite spriteDisplayed;
    private GameObject worldObject;

    void Start()
    {
        itemTransform = GetComponent<RectTransform>();
        // Remembered so the slot can snap back here after a drop.
        initialPosition = itemTransform.position;
        equipped = false;

        Image image = GetComponent<Image>();
        image.enabled = false;
    }

    public void DropItem()
    {
        Debug.Log("Item dropped");
        if(equipped) UnequipItem();

        inventoryManager.GetComponent<InventoryFolder>().ItemRemoved(ItemName);
        worldObject.transform.parent = null;
        // Places the object distanceFromCam units along the camera's forward direction; with the
        // default 2, that is two units ahead.
        worldObject.transform.position = mainCamera.position + mainCamera.forward * distanceFromCam;
        worldObject.SetActive(true);

        // A Rigidbody is added only when missing, so an existing one keeps its own settings.
        if (!worldObject.TryGetComponent(out Rigidbody rb))
        {
            worldObject.AddComponent<Rigidbody>();
            worldObject.GetComponent<Rigidbody>().useGravity = true;
            worldObject.GetComponent<Rigidbody>().isKinematic = false;
        }
        // A null name makes later clicks on this empty slot return at once.
        ItemName = null;
        itemTransform.position = initialPosition;
        itemTransform.anchoredPosition = new Vector2(0,0);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ItemName == null) return;
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if(equipped)
            {
                UnequipItem();
                equipped = false;
                inventoryManager.GetComponent<InventoryFolder>().UnEquipCurrent();
            } else
            {
                equipped = true;
                // This must run before EquipItem, because the folder's sweep unequips and hides
                // every occupied slot, this one included.
                inventoryManager.GetComponent<InventoryFolder>().UnequipAllItems(this);
                EquipItem();
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            DropItem();
        }        
    }

    void EquipItem()
    {
        transform.parent.GetComponent<Image>().color = new Color(.5f, .2f, .8f, 1f);
        inventoryManager.GetComponent<InventoryFolder>().SetEquipped(ItemName);
        PlaceItemInFront();
        equipped = true;
    }

    void PlaceItemInFront()
    {
        worldObject.SetActive(true);
        worldObject.transform.parent = Camera.main.transform;
        worldObject.transform.localPosition = new Vector3(0, -.5f, distanceFromCam);
    }

    public void UnequipItem()
    {
        equipped = false;
        worldObject.SetActive(false);
        transform.parent.GetComponent<Image>().color = new Color(1f, 1f, 1f, .2f);
    }

    public void InitialiseItem(string item, Sprite sprite, GameObject gameObj_)
    {

        ItemName = item;
        spriteDisplayed = sprite;
        worldObject = gameObj_;
        GetComponent<Image>().sprite = spriteDisplayed;
        GetComponent<Image>().enabled = true;
        enabled = true;
        
    }

    public void Disable()
    {
        GetComponent<Image>().enabled = false;
        enabled = false;
    }
}
