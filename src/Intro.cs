/*
 * Plays the opening dialogue: the tutor fades in, each line is typed out letter by letter, and a
 * map filter fades at two steps. SwitchScreen advances only while the blink prompt is active.
 * UpdateScreen hides the prompt at its start and shows it at its end, so taps during an animation
 * are ignored. After the sixth line the tutor and balloon fade out, saved progress is reset to
 * zero and the next scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Apresentação inicial com a tutora. 
public class Intro : MonoBehaviour {
    public Blink blink;
    public Text speakBallon;
    public Image mapFilter;
    public Image explorerTutor;
    public string nextScene;
    int screen;
    string[] lines = { "Saudações!", "Este é o mapa do Mundo da Matemática", "Aqui você explorará os conteúdos de matemática básica...",
        "Enquanto se diverte neste mundo fascinante!", ". . .", "Você está pronto para a AVENTURA MATEMÁTICA?", string.Empty };

    void Start () {
        explorerTutor.color = new Color(1, 1, 1, 0);
        StartCoroutine(UpdateScreen());
    }

    public void SwitchScreen() {
        if (blink.gameObject.activeInHierarchy) {
            screen++;
            if (screen < 6)
                StartCoroutine(UpdateScreen());		
            else
                StartCoroutine(LoadNextScene());
        }
    }

    IEnumerator UpdateScreen() {
        blink.gameObject.SetActive(false);
        if (screen == 0) {
            for (float t = 0; t < 1; t += 0.01f) {
                explorerTutor.color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, t);
                yield return new WaitForEndOfFrame();
            }
        }
        // One more character appears every 0.05 seconds, so a 20-character line takes about one
        // second.
        for (int i = 1; i <= lines[screen].Length; i++) {
            speakBallon.text = lines[screen].Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
        // Change opacity of map
        if (screen == 1 || screen == 4) {
            Color beginClr = mapFilter.color, endClr = beginClr;
            // Screen 1 fades the filter to transparent and screen 4 fades it back to opaque.
            endClr.a = (screen == 4) ? 1 : 0;
            for (float t = 0; t < 1; t += 0.01f) {
                mapFilter.color = Color.Lerp(beginClr, endClr, t);
                yield return new WaitForEndOfFrame();
            }
        }
        blink.gameObject.SetActive(true);
        blink.enabled = false;
        // Waits until Time.time modulo blink.time falls within one frame of zero, so blinking
        // restarts at a multiple of that period.
        yield return new WaitUntil(() => (Time.time % blink.time) <= Time.deltaTime);
        blink.enabled = true;
    }

    IEnumerator LoadNextScene () {
        blink.gameObject.SetActive(false);
        Image[] images = new Image [2] { explorerTutor, speakBallon.GetComponentInParent<Image>() };
        speakBallon.gameObject.SetActive(false);
        
        for (float t = 0; t < 1; t += 0.01f) {
            Color color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), t);
            foreach (Image i in images)
                i.color = color;
            yield return new WaitForEndOfFrame();
        }
        PlayerPrefs.SetInt("Progress", 0);
        SceneManager.LoadScene(nextScene);
    }
}
