/*
 * Copies name, email and password from input fields into a PlayerData. Once all are filled, it
 * stores that data on the Save singleton and loads the next scene. Otherwise a message fades in
 * and is cleared after msgFadeTime + msgWaitTime.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Register : MonoBehaviour {
	public Text messageBox;
	public string nextSceneName;
	public float msgFadeTime, msgWaitTime;
	
	PlayerData playerData = new PlayerData();

	void Start () {
		messageBox.text = string.Empty;
	}

	//When something is typed in the input fields
	public void RegisterPlayer () {
		if (playerData.IsFilled()) {
			messageBox.text = "Registrado!";
			Save.instance.playerInfo = playerData;
			SceneManager.LoadScene (nextSceneName);
		}
		else
			ShowMessage ("Preencha adequadamente todos os campos antes de se registrar.");
	}
	
	public void UpdateName (string name) {
		playerData.name = name;
	}        
	
	public void UpdateEmail (string email) {
		if (!email.Contains ("@") || email.Contains (" ") || email.LastIndexOf (".") < email.IndexOf("@")) {
			playerData.email = string.Empty;
			ShowMessage ("Digite um endereço de e-mail válido.");
		}
		else {
			messageBox.text = string.Empty;
			playerData.email = email;
		}
	}
	
	public void UpdatePassword (string passwd) {
		playerData.passwd = passwd;
	}

	void ShowMessage (string message) {
		messageBox.text = message;
		StartCoroutine(Default.Methods.FadeUI(messageBox, msgFadeTime, msgWaitTime, true));
        // Cancelling older pending clears stops an earlier timer from blanking this newer message
        // early.
        CancelInvoke();
		Invoke ("ClearMBText", msgFadeTime + msgWaitTime);
	}

	void ClearMBText () {
		messageBox.text = string.Empty;
	}
}
