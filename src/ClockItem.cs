using UnityEngine;

public class ClockItem : BaseItem
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    protected override void OnClickAction()
    {
        // Does nothing while the timer is already paused, so a second use is not consumed.
        if(BattleController.Instance != null && !BattleController.Instance.PauseTimer){
            BattleController.Instance.PauseTimer = true;
            used = true;
        }
    }
}
