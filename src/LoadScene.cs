using UnityEngine;
using UnityEngine.SceneManagement;

// Botão que carrega a cena sceneName.
public class LoadScene : MonoBehaviour {
	public string sceneName;

	public void Load () {
		// MapLocker disables this component to lock its region.
		if (enabled)
			SceneManager.LoadScene (sceneName);
	}
}
