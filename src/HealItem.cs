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
        if(BattleController.Instance != null  ){
            
            // Shuffles and plays the sound on every click.
            BattleController.Instance.ShuffleWords();
            SoundManager.GetInstance().PlayNameSound("sfxShuffle");
        }
    }
}
