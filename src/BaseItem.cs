using UnityEngine;

/// <summary>
/// Base for consumable power-ups. A subclass sets used only when its action took effect.
/// </summary>
public class BaseItem : MonoBehaviour
{
    protected bool used = false;
    // Start is called before the first frame update
    void Start()
    {   
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected virtual void OnClickAction(){}

    /// <summary>
    /// Only a successful use counts toward items used, resets the combo to 1 and destroys the
    /// button.
    /// </summary>
    public void OnClick()
    {
        OnClickAction();
        if(used){
            int count = GameController.GetGameController().GetGameStatus().GetItemsUsedCount();
            count++;
            GameController.GetGameController().GetGameStatus().SetItemsUsedCount(count);
            GameController.GetGameController().GetGameStatus().SetCombo(1);
            Destroy(this.gameObject);
        }
        
    }


}
