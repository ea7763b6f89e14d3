/*
 * Opens the configured url delay seconds after OpenURL is called.
 */
using UnityEngine;

public class WebLink : MonoBehaviour {
	public string url;
	public float delay;

    public void OpenURL()
    {
        Invoke("openURL", delay);
    }
    
	void openURL () {
		Application.OpenURL (url);
	}
}
