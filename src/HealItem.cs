using UnityEngine;

public class HealItem : BaseItem
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected override void OnClickAction()
    {
        // Heals one health; at full health nothing happens and the item is kept.
        if(BattleController.Instance != null && BattleController.Instance.HealPlayer()){
            used = true;
        }
    }
}
