/*
 * Moves four item objects around a loop of five points to form a slot-machine reel and records
 * which item passes point2. Start assigns the first targets; after StartSpinner, Update moves each
 * item toward its target at 5 units per second, and when all four arrive each is given the next
 * point, wrapping from point5 by jumping to point1. StopSpinner sets a flag so that at the next
 * joint arrival the reel halts and HasStopped turns true. GetItemType returns the recorded type
 * once and then resets it to Normal.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;

    public GameObject point1;
    public GameObject point2;
    public GameObject point3;
    public GameObject point4;
    public GameObject point5;

    private GameObject item1Target;
    private GameObject item2Target;
    private GameObject item3Target;
    private GameObject item4Target;

    private bool stop = false;
    private bool stopped = false;
    private bool started = false;

    private WordType selectedItem ;

    private float speed = 5;

    /// <summary>
    /// Stopping is not immediate: the items first finish their current move.
    /// </summary>
    public void StopSpinner(){
        stop = true;
        SoundManager.GetInstance().PlayNameSound("sfxHold");
    }

    public void StartSpinner(){
        stop = false;
        stopped = false;
        started = true;
    }

    public bool HasStopped(){
        return stopped;
    }

    public WordType GetItemType(){
        WordType newType = selectedItem;
        // Reset so a caller polling every frame credits the result only once.
        selectedItem = WordType.Normal;
        return newType;
    }

    // Start is called before the first frame update
    void Start()
    {
        item1Target = point3;
        item2Target = point4;
        item3Target = point5;
        // item4 starts toward point2, the point whose items become the selection.
        item4Target = point2;
    }

    // Update is called once per frame
    void Update()
    {
        if(started){
            if(!stopped){
                var step =  speed * Time.deltaTime; 
                item1.transform.position = Vector3.MoveTowards(item1.transform.position, item1Target.transform.position, step );
                item2.transform.position = Vector3.MoveTowards(item2.transform.position, item2Target.transform.position, step );
                item3.transform.position = Vector3.MoveTowards(item3.transform.position, item3Target.transform.position, step );
                item4.transform.position = Vector3.MoveTowards(item4.transform.position, item4Target.transform.position, step );
            }   
            
            // Targets advance only when all four items sit exactly on their targets, which keeps
            // them in step; MoveTowards lands exactly on the target, so the zero-distance test can
            // pass.
            if(CheckForTarget(item1, item1Target) &&  CheckForTarget(item2, item2Target) && CheckForTarget(item3, item3Target) && CheckForTarget(item4, item4Target) && !stop){
                UpdateTarget(item1, item1Target, 1);
                UpdateTarget(item2, item2Target, 2);
                UpdateTarget(item3, item3Target, 3);
                UpdateTarget(item4, item4Target, 4);
            }else if(CheckForTarget(item1, item1Target) &&  CheckForTarget(item2, item2Target) && CheckForTarget(item3, item3Target) && CheckForTarget(item4, item4Target) && stop){
                stopped = true;
            }
        }
        
    }

    private bool CheckForTarget(GameObject item, GameObject target){
        float distance = Vector3.Distance(item.transform.position, target.transform.position);
        if(distance <= 0.0f){
            return true;
        }
        return false;
    }

    private void UpdateTarget(GameObject item, GameObject target, int index){
        float distance = Vector3.Distance(item.transform.position, target.transform.position);
        if(distance <= 0.0f){
            GameObject newTarget = null;
            if(target == point1){
                newTarget = point2;
            }else if(target == point2){
                newTarget = point3;
                // The type is taken when an item leaves point2 for point3, not on arrival, and the
                // stopping pass skips UpdateTarget.
                selectedItem = item.GetComponent<SpinnerItem>().wordType;
            }else if(target == point3){
                newTarget = point4;
            }else if(target == point4){
                newTarget = point5;
            }else if(target == point5){
                // From point5 the item jumps straight to point1 and heads for point2, closing the
                // loop.
                item.transform.position = point1.transform.position;
                newTarget = point2;
            }

            if(index == 1){
                item1Target = newTarget;
            }else if(index == 2){
                item2Target = newTarget;
            }else if(index == 3){
                item3Target = newTarget;
            }else if(index == 4){
                item4Target = newTarget;
            }
        }
    }
}
