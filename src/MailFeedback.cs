/*
 * After a delay, opens a mail client with a bug-report draft. Its subject carries the install
 * mode, network reachability and platform as enum numbers, followed by the app version.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MailFeedback : MonoBehaviour {
	public float delay;

    public void SendEmail () {
        Invoke("sendEmail", delay);
	}
	
	void sendEmail () {
		string email = "feedback@mail.example";
		string subject = MyEscapeURL("Aventura Matemática - BUG" + (int)Application.installMode 
		                             + (int)Application.internetReachability + (int)Application.platform
		                             + "_" + Application.version);
		string body = MyEscapeURL("Descreva aqui o erro ou bug encontrado. Se julgar necessário, fundamente-o com prints. Ah, e por favor, não modifique o assunto deste e-mail!\n\n"); 		
		Application.OpenURL ("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	string MyEscapeURL (string url) {
		// EscapeURL writes spaces as '+', which a mailto link would keep literally, so each '+'
		// becomes %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}
