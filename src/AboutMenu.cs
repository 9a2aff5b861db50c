using UnityEngine;

public class AboutMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    /// <summary>
    /// Hooked up from UI buttons, which pass the address to open.
    /// </summary>
    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
