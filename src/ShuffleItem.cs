using UnityEngine;

public class ShuffleItem : BaseItem
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Consumed on each click once a battle exists.
    /// </summary>
    protected override void OnClickAction()
    {
        if(BattleController.Instance != null  ){
            BattleController.Instance.ShuffleWords();
            SoundManager.GetInstance().PlayNameSound("sfxShuffle");
            used = true;
        }
    }
}
