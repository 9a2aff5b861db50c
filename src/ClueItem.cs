using UnityEngine;

public class ClueItem : BaseItem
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
            // Highlights only the first normal word that is neither found nor already highlighted.
            // If none qualifies, the item is kept.
            foreach(Word word in BattleController.Instance.GetWords()){
                if(!word.Found && !word.Highlight && word.wordType == WordType.Normal){
                    word.Highlight = true;
                    used = true;
                    SoundManager.GetInstance().PlayNameSound("sfxClue");
                    break;
                }
            }
        }

    }
}
