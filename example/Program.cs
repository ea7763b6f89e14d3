// The example: does Unity's part for the game on the stand-in in stubs/. It lays out each scene's objects as the
// game's scenes would, starts on the Logo scene and feeds the player's actions, one a line, from standard input:
//   tap NAME, drag DX, draw I J (J is - for a release elsewhere), type name|email|password TEXT, back, wait SECONDS.
// After each action the game runs on and what the screen shows is printed.
using System.Globalization;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Integer halves of the 540 by 960 screen give (270, 480, 0), where drags start and a stray
	/// release lands.
	/// </summary>
	static readonly Vector3 centre = new Vector3 (Screen.width / 2, Screen.height / 2, 0);

	public static void Main () {
		Start ();
		// Stops at the end of input, or once the game has quit, as a back action may do.
		for (string line; Application.isPlaying && (line = System.Console.ReadLine ()) != null; ) {
			Do (line);
			Show ();
		}
		// Application.Quit prints Quit and ends play, so it is skipped when the game has already
		// quit.
		if (Application.isPlaying)
			Application.Quit ();
	}

	public static void Start () {
		// Set before the first load so that the Logo scene gets its objects.
		Host.layOut = LayOut;
		SceneManager.LoadScene ("Logo");
		Host.Run (1);
		Show ();
	}

	public static void Do (string line) {
		// At most three pieces, so "type name A B" keeps "A B" as the text.
		string[] word = line.Split (' ', 3);
		// Every action is followed by one second of play. A wait replaces that second with its own
		// length, and an unknown word only lets time pass.
		float seconds = 1;
		switch (word[0]) {
		case "tap":
			// Everything after "tap " is the name, spaces included, as in "tap Test I".
			var target = GameObject.Find (line.Substring (4));
			// A name with no active object is ignored, but time still runs.
			if (target != null)
				Host.Tap (target);
			break;
		case "drag": Drag (float.Parse (word[1], CultureInfo.InvariantCulture)); break;
		case "draw": Draw (int.Parse (word[1]), word[2]); break;
		case "type": Type (word[1], word[2]); break;
		case "back": Host.Key (KeyCode.Escape); break;
		case "wait": seconds = float.Parse (word[1], CultureInfo.InvariantCulture); break;
		}
		if (Application.isPlaying)
			Host.Run (seconds);
	}

	/// <summary>
	/// Press at the centre, move in five even steps to dx pixels along x, then release: dx 200
	/// passes 40, 80, 120, 160 and 200.
	/// </summary>
	static void Drag (float dx) {
		Host.Press (centre);
		for (int i = 1; i <= 5; i++)
			Host.Move (centre + new Vector3 (dx * i / 5, 0, 0));
		Host.Release ();
	}

	// As the items' pointer events would: pressing item i of column A begins a line, a release on item j of B ends it.
	static void Draw (int i, string j) {
		var connect = Object.FindObjectOfType<Connect> ();
		Host.Press (connect.columnA[i].transform.FindChild ("Image").position);
		connect.BeginLineDraw (i);
		// With "-" the pointer ends at the centre and EndLineDraw is never called.
		Host.Move (j == "-" ? centre : connect.columnB[int.Parse (j)].transform.FindChild ("Image").position);
		if (j != "-")
			connect.EndLineDraw (int.Parse (j));
		Host.Release ();
	}

	// The registration's input fields, at the end of an edit.
	static void Type (string field, string text) {
		var register = Object.FindObjectOfType<Register> ();
		if (field == "name")
			register.UpdateName (text);
		if (field == "email")
			register.UpdateEmail (text);
		if (field == "password")
			register.UpdatePassword (text);
	}

	public static void Show () {
		if (!Application.isPlaying)
			return;
		System.Console.WriteLine ("[" + SceneManager.GetActiveScene ().name + "]");
		foreach (var t in Object.FindObjectsOfType<Transform> ()) {
			string shows = Describe (t.gameObject);
			// Objects with nothing to show are left out, and a child is prefixed with its parent's
			// name.
			if (shows != string.Empty)
				System.Console.WriteLine ("  " + (t.parent != null ? t.parent.name + "/" : "") + t.name + shows);
		}
	}

	static string Describe (GameObject o) {
		string shows = string.Empty;
		var graphic = o.GetComponent<Graphic> ();
		// Alpha is printed only below 0.995, with two decimals: 0.5 gives "shown alpha 0.50". An
		// alpha of 0 counts as hidden.
		if (graphic != null)
			shows += graphic.enabled && graphic.color.a > 0 ? " shown" + (graphic.color.a < 0.995f ? " alpha " + graphic.color.a.ToString ("F2", CultureInfo.InvariantCulture) : "") : " hidden";
		if (o.GetComponent<Image> ()?.sprite != null)
			shows += " sprite " + o.GetComponent<Image> ().sprite.name;
		if (o.GetComponent<Text> () != null)
			shows += " \"" + o.GetComponent<Text> ().text + "\"";
		if (o.GetComponent<SpriteRenderer> () != null)
			shows += o.GetComponent<SpriteRenderer> ().enabled ? " shown" : " hidden";
		if (o.GetComponent<Button> () != null && !o.GetComponent<Button> ().interactable)
			shows += " not interactable";
		if (o.GetComponent<Camera> () != null)
			shows += " at " + o.transform.position;
		if (o.GetComponent<LineRenderer> () != null)
			shows += " from " + o.GetComponent<LineRenderer> ().GetPosition (0) + " to " + o.GetComponent<LineRenderer> ().GetPosition (1);
		if (o.GetComponent<SwipeImage> () != null)
			shows += " offset " + o.GetComponent<RectTransform> ().offsetMin.x;
		// Compared as two-decimal strings, so a scale of 0.999 prints as one and is not listed.
		if (shows != string.Empty && o.transform.localScale.ToString () != Vector3.one.ToString ())
			shows += " scale " + o.transform.localScale;
		return shows;
	}

	// What Unity would read from each scene file.
	static void LayOut (string scene) {
		switch (scene) {
		case "Logo":
			Add<Save> ("Save");
			var start = Add<LoadScene> ("StartButton");
			start.sceneName = "Mapa";
			Click (start.gameObject, start.Load);
			Label ("Texto", "CONTINUAR", start.transform);
			Label ("Recorde", "Recorde: ###").gameObject.AddComponent<ReplaceRecord> ();
			var mail = Add<MailFeedback> ("Bug");
			mail.delay = 0.3f;
			Click (mail.gameObject, mail.SendEmail);
			var link = Add<WebLink> ("Site");
			link.url = "https://example.org/aventura";
			link.delay = 0.3f;
			Click (link.gameObject, link.OpenURL);
			Add<QuitByReturn> ("Voltar");
			break;
		case "Intro":
			var intro = Add<Intro> ("Intro");
			intro.nextScene = "Register";
			intro.mapFilter = Add<Image> ("Filtro");
			intro.explorerTutor = Add<Image> ("Tutora");
			intro.speakBallon = Label ("Fala", string.Empty, Add<Image> ("Balao").transform);
			intro.blink = Add<Image> ("Aviso").gameObject.AddComponent<Blink> ();
			intro.blink.time = 1;
			Click (intro.gameObject, intro.SwitchScreen);
			break;
		case "Register":
			var register = Add<Register> ("Registrar");
			register.messageBox = Label ("Mensagem", string.Empty);
			register.nextSceneName = "Mapa";
			register.msgFadeTime = 0.5f;
			register.msgWaitTime = 2;
			Click (register.gameObject, register.RegisterPlayer);
			break;
		case "Mapa":
			var swipe = Add<Camera> ("Camera").gameObject.AddComponent<SwipeScreen> ();
			swipe.screens = new[] { 0, 5 };
			swipe.smoothTime = 0.3f;
			swipe.mouseSmooth = 50;
			Region ("Floresta", 0, 4);
			Region ("Deserto", 5, 8);
			break;
		case "Floresta":
			var pan = Add<Camera> ("Camera").gameObject.AddComponent<SwitchScreen> ();
			pan.numberofScreens = 3;
			pan.smoothSpeed = 1;
			// One level button per key of the Covers object in the scenario's cover file. A key
			// containing Challenge marks a challenge.
			foreach (string id in JsonMapper.ToObject (Resources.Load<TextAsset> ("Database/Content Covers/" + scene).text)["Covers"].Keys) {
				var level = Add<MapButton> (id);
				level.gameObject.AddComponent<SpriteRenderer> ();
				level.gameObject.AddComponent<Collider2D> ();
				Add<SpriteRenderer> ("Joystick", level.transform);
				level.animTime = 1;
				level.magnification = 0.8f;
				level.challenge = id.Contains ("Challenge");
			}
			var back = Add<LoadScene> ("Mapa");
			back.sceneName = "Mapa";
			Click (back.gameObject, back.Load);
			break;
		case "Scenes/Content Covers/Floresta":
		case "Scenes/Content Covers/ReviewTest":
			Add<ExercisesManager> ("Exercicios").scenario = "Floresta";
			var cover = Add<ContentCover> ("Capa");
			cover.image = Add<Image> ("Imagem");
			cover.title = Label ("Titulo", string.Empty);
			cover.description = Label ("Descricao", string.Empty);
			Click (new GameObject ("Summary"), cover.LoadSummary);
			var play = Add<LoadScene> ("Jogar");
			play.sceneName = "Exercicio";
			Click (play.gameObject, play.Load);
			break;
		case "Exercicio":
			Add<Camera> ("Camera");
			var connect = Add<Connect> ("Ligar");
			connect.lineWidth = 0.1f;
			connect.lineMaterial = new Material ();
			connect.columnA = Column ("A", 700);
			connect.columnB = Column ("B", 300);
			var carousel = Add<SwipeImage> ("Carrossel");
			carousel.numberofImgs = 3;
			carousel.deltaSpace = 100;
			carousel.mouseSmooth = 50;
			carousel.swipeTime = 0.3f;
			// Stands in for the exercise scripts, which are not in this project: the level is passed.
			Click (new GameObject ("Concluir"), () => {
				Save.instance.UnlockNewLevel ();
				Save.instance.SetNewRecord (Save.instance.Progress);
				SceneManager.LoadScene ("Floresta");
			});
			break;
		}
	}

	// A region of the world map: child 0 its icon, 1 its label, 2 its lock.
	static void Region (string name, float first, float last) {
		var locker = Add<MapLocker> (name);
		locker.range = new Vector2 (first, last);
		locker.magnification = 1.2f;
		locker.animTime = 1;
		var load = locker.gameObject.AddComponent<LoadScene> ();
		load.sceneName = name;
		Click (locker.gameObject, load.Load);
		Add<Image> ("Icone", locker.transform);
		Label ("Nome", name, locker.transform);
		Add<Image> ("Cadeado", locker.transform);
	}

	// Items at screen positions along a row, each with the "Image" child Connect draws from.
	static GameObject[] Column (string name, float y) {
		return Enumerable.Range (0, 3).Select (i => {
			var item = new GameObject (name + i);
			// x runs 90, 270 and 450 across the 540-wide screen, and row A at y 700 sits above row
			// B at 300.
			Add<Image> ("Image", item.transform).transform.position = new Vector3 (90 + 180 * i, y, 0);
			return item;
		}).ToArray ();
	}

	static T Add<T> (string name, Transform parent = null) where T : Component, new () {
		var o = new GameObject (name);
		// Parented before the component is added, so an inactive parent holds back its Awake and
		// OnEnable.
		o.transform.SetParent (parent);
		return o.AddComponent<T> ();
	}

	static Text Label (string name, string text, Transform parent = null) {
		var label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	static void Click (GameObject o, System.Action onClick) {
		o.AddComponent<Button> ().onClick = onClick;
	}
}
