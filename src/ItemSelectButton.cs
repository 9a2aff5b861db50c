using UnityEngine;

/// <summary>
/// One loadout slot that cycles Clue, Time, Heal and reports its choice to ItemManager.
/// </summary>
public class ItemSelectButton : MonoBehaviour
{
    public ItemType itemType;

    public Sprite clueImage;
    public Sprite timeImage;
    public Sprite healImage;
    public Sprite noneImage;
    public UnityEngine.UI.Text typeText;

    public UnityEngine.UI.Image image;

    public ItemManager  itemManager;

    public int itemSlot = 1;

    private bool firstLoop = true;
    // Start is called before the first frame update
    void Start()
    {
        System.Array values = System.Enum.GetValues(typeof(ItemType));
        // The int overload of Random.Range excludes the max, so with five values this picks index
        // 0 to 2: Clue, Time or Heal. Shuffle and None, which a slot cannot hold, are never rolled.
        int random = UnityEngine.Random.Range(0, values.Length - 2);
        itemType = (ItemType) values.GetValue(random);

        CheckIfEnabled();
    }

    /// <summary>
    /// Rules run in order, each able to change the result of the one before. Disabled types fall
    /// through to the next type, and with nothing enabled the slot becomes None.
    /// </summary>
    private void CheckIfEnabled()
    {
        if(!itemManager.clueEnabled && itemType == ItemType.Clue){
            itemType = ItemType.Time;
        }
        if(!itemManager.timeEnabled && itemType == ItemType.Time){
            itemType = ItemType.Heal;
        }
        if(!itemManager.healEnabled && itemType == ItemType.Heal && itemManager.clueEnabled){
            itemType = ItemType.Clue;
        }
        if(!itemManager.healEnabled && itemType == ItemType.Heal && itemManager.timeEnabled){
            itemType = ItemType.Time;
        }else if(!itemManager.healEnabled && itemType == ItemType.Heal && !itemManager.clueEnabled){
            itemType = ItemType.None;
        }
        if(!itemManager.clueEnabled && !itemManager.timeEnabled && !itemManager.healEnabled){
            itemType = ItemType.None;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(image != null)
        {
            if(itemType == ItemType.Clue)
            {
                image.sprite = clueImage;
                typeText.text = "Clue";
            }else if(itemType == ItemType.Time)
            {
                image.sprite = timeImage;
                typeText.text = "Time";
            }else if(itemType == ItemType.Heal)
            {
                image.sprite = healImage;
                typeText.text = "Heal";
            }else if(itemType == ItemType.None)
            {
                image.sprite = noneImage;
                typeText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Reports in LateUpdate on the first frame, after every Start has run, so itemManager has
    /// finished its own setup.
    /// </summary>
    void LateUpdate()
    {
        if(firstLoop){
            firstLoop = false;
            itemManager.SetItemSlot(itemSlot, itemType);
        }
    }

    public void OnClick()
    {
        // Click order is Clue, Time, Heal, Clue. None and Shuffle, which a slot cannot hold, restart at Time.
        if(itemType == ItemType.Clue || itemType == ItemType.None || itemType == ItemType.Shuffle){
            itemType = ItemType.Time;
        }
        else if(itemType == ItemType.Time){
            itemType = ItemType.Heal;
        }
        else if(itemType == ItemType.Heal){
            itemType = ItemType.Clue;
        }
        CheckIfEnabled();
        itemManager.SetItemSlot(itemSlot, itemType);
    }
}
