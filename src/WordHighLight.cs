/*
 * Stretches an object between two points: centred at their midpoint, its x axis along the line and
 * its x scale equal to their distance.
 */
using UnityEngine;

public class WordHighLight : MonoBehaviour
{
    public GameObject pointOne;
    
    public GameObject pointTwo;
    
    void Awake()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        if(pointOne != null && pointTwo != null){
            Strech(pointOne.transform.position, pointTwo.transform.position, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Strech(Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
    {
        Vector3 centerPos = (_initialPosition+_finalPosition)/2f;
        gameObject.transform.position = centerPos;

        Vector3 direction = _finalPosition  - _initialPosition; 

        //Normalize direction
        direction = Vector3.Normalize(direction);

        // For example, points (0,0,0) and (4,0,0) give position (2,0,0) and x scale 4; with
        // _mirrorZ, right becomes (-1,0,0).
        gameObject.transform.right = direction;
        if(_mirrorZ){
            gameObject.transform.right *= -1;
        }

        // Y and z scale are reset to 1, discarding any earlier scale.
        Vector3 scale = new Vector3(1,1,1);
        scale.x = Vector3.Distance(_initialPosition, _finalPosition);
        gameObject.transform.localScale = scale;
    }
}
