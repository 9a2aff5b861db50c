/*
 * Keeps up to three item objects shown in three UI slots. Start fills every slot with a clue item.
 * SetItemSlot replaces one slot's item by type, and the Add methods put a new item into the first
 * empty slot. LateUpdate hides the item buttons, shows the rule text and empties the slots
 * whenever clue, time and heal items are all disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour {

    /// <summary>
    /// Parent objects that hold the item for slots one to three.
    /// </summary>
    public GameObject itemSlotOne;
    public GameObject itemSlotTwo;
    public GameObject itemSlotThree;

    public GameObject cluePrefab;
    public GameObject clockPrefab;
    public GameObject healPrefab;
    /// <summary>
    /// Item currently in each slot, or null when empty. Under Unity's object comparison a destroyed
    /// item also equals null, which HasOpenSlots and AddItem rely on.
    /// </summary>
    public GameObject currentItemOne = null;
    public GameObject currentItemTwo = null;
    public GameObject currentItemThree = null;

    public Text itemRuleText;
    public GameObject buttonContainer;

    /// <summary>
    /// When all three flags are false, LateUpdate hides the buttons and empties the slots.
    /// </summary>
    public bool healEnabled = true;
    public bool clueEnabled = true;
    public bool timeEnabled = true;



    // Use this for initialization
    void Awake () {
    }
	
	void Start () {
        // All three slots start with a clue item, whatever the flags say; LateUpdate clears them
        // on its first run if every type is disabled.
        SetItemSlot(1, ItemType.Clue);
        SetItemSlot(2, ItemType.Clue);
        SetItemSlot(3, ItemType.Clue);
    }

    public bool HasOpenSlots()
    {
        // True if any of the three slots is empty or holds a destroyed item.
        return (IsObjectDestroyed(currentItemOne) || IsObjectDestroyed(currentItemTwo) || IsObjectDestroyed(currentItemThree));
    }

    public void AddClueItem()
    {
        if (cluePrefab != null)
        {
            AddItem(cluePrefab);
        }
    }

    public void AddClockItem()
    {
        if (clockPrefab != null)
        {
            AddItem(clockPrefab);
        }
    }

    public void AddHealItem()
    {
        if (healPrefab != null)
        {
            AddItem(healPrefab);
        }
    }

    private void LateUpdate()
    {
        // This runs every frame, so the rule text and buttons follow the flags as soon as they
        // change.
        if (!healEnabled && !clueEnabled && !timeEnabled)
        {
            if (itemRuleText != null)
            {
                itemRuleText.gameObject.SetActive(true);
            }
            if (buttonContainer != null)
            {
                buttonContainer.SetActive(false);
            }
        } else
        {

            if (itemRuleText != null)
            {
                itemRuleText.gameObject.SetActive(false);
            }
            if (buttonContainer != null)
            {
                buttonContainer.SetActive(true);
            }
        }

        // With all three types off, every slot is set to None each frame, which destroys any item
        // it held.
        if (!clueEnabled && !timeEnabled && !healEnabled)
        {
            SetItemSlot(1, ItemType.None);
            SetItemSlot(2, ItemType.None);
            SetItemSlot(3, ItemType.None);
        }
    }

    public void SetItemSlot(int itemSlot, ItemType itemType)
    {
        GameObject slotObject = null;
        GameObject currentItem = null;
        GameObject newItem = null;

        // Slot numbers 1 to 3 choose which field and parent object are used.
        if (itemSlot == 1)
        {
            currentItem = currentItemOne;
            slotObject = itemSlotOne;
        } else if (itemSlot == 2)
        {
            currentItem = currentItemTwo;
            slotObject = itemSlotTwo;
        } else if (itemSlot == 3)
        {
            currentItem = currentItemThree;
            slotObject = itemSlotThree;
        }

        //Setup new item
        if (itemType == ItemType.Clue)
        {
            newItem = (GameObject)Instantiate(cluePrefab, new Vector3(0, 0, 0), Quaternion.identity);
        }
        else if (itemType == ItemType.Time)
        {
            newItem = (GameObject)Instantiate(clockPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        }
        else if (itemType == ItemType.Heal)
        {
            newItem = (GameObject)Instantiate(healPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        }


        //Clean up old item
        if (currentItem != null)
        {
            // Destroy takes effect at the end of the frame; the slot field is overwritten below in
            // any case.
            Destroy(currentItem);
        }

        //Transfer position
        if (newItem != null)
        {
            // SetParent keeps the world position by default, so local position and scale are reset
            // afterwards to centre the item in its slot.
            newItem.transform.SetParent(slotObject.transform);
            newItem.transform.localPosition = new Vector3(0, 0, 0);
            newItem.transform.localScale = new Vector3(1, 1, 1);
        }

        //Override old item
        if (itemSlot == 1)
        {
            currentItemOne = newItem;
        }
        else if (itemSlot == 2)
        {
            currentItemTwo = newItem;
        }
        else if (itemSlot == 3)
        {
            currentItemThree = newItem;
        }
    }

    private void AddItem(GameObject prefab)
    {
        GameObject newItem = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);

        // Slots are checked in order one, two, three. For example, when only slot two is empty,
        // the item goes there.
        if (IsObjectDestroyed(currentItemOne))
        {
            newItem.transform.parent = itemSlotOne.transform;
            currentItemOne = newItem;
        }
        else if (IsObjectDestroyed(currentItemTwo))
        {
            newItem.transform.parent = itemSlotTwo.transform;
            currentItemTwo = newItem;
        }
        else if (IsObjectDestroyed(currentItemThree))
        {
            newItem.transform.parent = itemSlotThree.transform;
            currentItemThree = newItem;
        }
        // The item is centred in whichever slot parent it received.
        newItem.transform.localPosition = new Vector3(0, 0, 0);
    }

    private bool IsObjectDestroyed(GameObject obj)
    {
        return (obj == null);
    }
}
