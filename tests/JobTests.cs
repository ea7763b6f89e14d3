using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test plays the game from the example's start on empty PlayerPrefs, with the player's actions as words.
public class JobTests : IDisposable {
	/// <summary>
	/// Collects all console output, so the OpenURL and Quit lines can be checked.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public JobTests () {
		Console.SetOut (output);
		// Each test starts with no prefs in memory. The file on disk is left as it is.
		PlayerPrefs.DeleteAll ();
	}

	public void Dispose () {
		// Quitting ends play and clears every object, so the next test launches afresh.
		if (Application.isPlaying)
			Application.Quit ();
	}

	/// <summary>
	/// A negative progress leaves the key unset, as on a first launch. Otherwise the key is set
	/// before Start so the game reads it as it starts.
	/// </summary>
	static void Launch (int progress = -1) {
		if (progress >= 0)
			PlayerPrefs.SetInt ("Progress", progress);
		Program.Start ();
	}

	/// <summary>
	/// Goes straight to a scene without the menus and lets it run for one second.
	/// </summary>
	static void Open (string scene) {
		SceneManager.LoadScene (scene);
		Host.Run (1);
	}

	static void Play (params string[] actions) {
		foreach (string action in actions)
			Program.Do (action);
	}

	static string Scene { get { return SceneManager.GetActiveScene ().name; } }
	static T Find<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
	static Transform Child (string name, int index) { return GameObject.Find (name).transform.GetChild (index); }
	static bool Shown (string name) { return Find<SpriteRenderer> (name).enabled; }
	static float CameraX { get { return Camera.main.transform.position.x; } }

	[Fact]
	public void FirstLaunchLeadsToTheIntro () {
		Launch ();
		Assert.Equal ("INICIAR", Find<Text> ("Texto").text);
		Assert.True (PlayerPrefs.HasKey ("Record"));
		Play ("tap StartButton");
		Assert.Equal ("Intro", Scene);
	}

	[Fact]
	public void SavedProgressContinuesOnTheMapWithOneSave () {
		Launch (3);
		Assert.Equal (3, Save.instance.Progress);
		// Reloading the menu scene must not add a second Save.
		SceneManager.LoadScene ("Logo");
		Assert.Single (Object.FindObjectsOfType<Save> ());
		Play ("tap StartButton");
		Assert.Equal ("Mapa", Scene);
	}

	[Fact]
	public void UnlockAndRecordAreWrittenAndSavedOnPause () {
		Launch (2);
		Save.instance.UnlockNewLevel ();
		Save.instance.SetNewRecord (7);
		Assert.True (Save.instance.unlocked);
		// Pausing alone writes the prefs file. Progress 2 plus one unlock gives 3.
		Host.Pause ();
		string saved = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Assert.Contains ("Progress=3", saved);
		Assert.Contains ("Record=7", saved);
	}

	[Fact]
	public void RegistrationHandsThePlayersDataToSave () {
		Launch ();
		Open ("Register");
		Play ("tap Registrar");
		Assert.Equal ("Preencha adequadamente todos os campos antes de se registrar.", Find<Text> ("Mensagem").text);
		// The tap already ran 1 s, and 1.5 s more makes 2.5 s: the message's 2 s wait plus its 0.5
		// s fade.
		Play ("wait 1.5");
		Assert.Equal (string.Empty, Find<Text> ("Mensagem").text);
		Play ("type name Ana", "type email ana@exemplo.com", "type password segredo", "tap Registrar");
		Assert.Equal ("Mapa", Scene);
		Assert.Equal ("Ana ana@exemplo.com segredo", Save.instance.Name + " " + Save.instance.Email + " " + Save.instance.Passwd);
	}

	[Fact]
	public void BadEmailsAndBlankFieldsDoNotRegister () {
		Launch ();
		Open ("Register");
		foreach (string email in new[] { "ana.exemplo.com", "ana @exemplo.com", "ana.b@exemplo" }) {
			Play ("type email " + email);
			Assert.Equal ("Digite um endereço de e-mail válido.", Find<Text> ("Mensagem").text);
		}
		Play ("type email ana.b@exemplo.com");
		Assert.Equal (string.Empty, Find<Text> ("Mensagem").text);
		// Two spaces after "name" leave a name of one space, which counts as blank.
		Play ("type name  ", "type password segredo", "tap Registrar");
		Assert.Equal ("Register", Scene);
	}

	[Fact]
	public void TheIntroEndsInRegistrationAfterSixTaps () {
		Launch ();
		Play ("tap StartButton", "wait 1");
		Assert.Equal ("Saudações!", Find<Text> ("Fala").text);
		// Each tap is followed by 5 s of play: 1 s from the tap and 4 s from the wait.
		for (int i = 0; i < 6; i++)
			Play ("tap Intro", "wait 4");
		Assert.Equal ("Register", Scene);
		Assert.True (PlayerPrefs.HasKey ("Progress"));
	}

	[Fact]
	public void TheIntroIgnoresTapsWhileBusyFadesTheFilterAndBlinksInPhase () {
		Launch ();
		Play ("tap StartButton", "tap Intro", "wait 1", "tap Intro", "tap Intro", "wait 3");
		Assert.Equal ("Este é o mapa do Mundo da Matemática", Find<Text> ("Fala").text);
		// The last argument is a precision: equal to two decimal places.
		Assert.Equal (0, Find<Image> ("Filtro").color.a, 2);
		for (int i = 0; i < 2; i++) {
			Play ("wait 0.5");
			// With a blink time of 1, Aviso is shown in the first half of every second of game
			// time.
			Assert.Equal (Time.time % 1 < 0.5f, Find<Image> ("Aviso").enabled);
		}
		Play ("tap Intro", "wait 4", "tap Intro", "wait 4", "tap Intro", "wait 4");
		Assert.Equal (". . .", Find<Text> ("Fala").text);
		Assert.Equal (1, Find<Image> ("Filtro").color.a, 2);
	}

	[Fact]
	public void ALockedRegionIgnoresTapsAndAnOpenOnePulsesAndLoads () {
		Launch (2);
		Play ("tap StartButton", "tap Deserto");
		Assert.Equal ("Mapa", Scene);
		Assert.Equal ("???", Child ("Deserto", 1).GetComponent<Text> ().text);
		Assert.True (Child ("Deserto", 2).gameObject.activeInHierarchy);
		Assert.NotEqual (1, Child ("Floresta", 0).localScale.x);
		Play ("tap Floresta");
		Assert.Equal ("Floresta", Scene);
	}

	[Fact]
	public void ARegionJustReachedShrinksItsLockOnce () {
		Launch (4);
		Save.instance.UnlockNewLevel ();
		Play ("tap StartButton");
		// The tap's second of play leaves the lock mid-shrink, and one more second removes it.
		Assert.InRange (Child ("Deserto", 2).localScale.x, 0.01f, 0.99f);
		Play ("wait 1");
		Assert.False (Child ("Deserto", 2).gameObject.activeInHierarchy);
		Assert.False (Save.instance.unlocked);
		Play ("tap Deserto");
		Assert.Equal ("Deserto", Scene);
	}

	[Fact]
	public void LevelButtonsShowBelowPulseAtAndHideAboveProgress () {
		Launch (1);
		Play ("tap StartButton", "tap Floresta", "wait 0.25");
		Assert.True (Shown ("0") && Shown ("1") && Shown ("Challenge I"));
		// A level below the progress sits at scale 1, while the one at the progress pulses.
		Assert.Equal (1, GameObject.Find ("0").transform.localScale.x);
		Assert.NotEqual (1, GameObject.Find ("1").transform.localScale.x);
		Play ("tap Test I");
		Assert.False (Shown ("Test I"));
		Assert.True (Find<Collider2D> ("Test I").enabled);
		Play ("tap 1");
		Assert.NotNull (Object.FindObjectOfType<ContentCover> ());
	}

	[Fact]
	public void ALevelJustUnlockedIsRevealedOnce () {
		Launch (1);
		Save.instance.UnlockNewLevel ();
		Play ("tap StartButton", "tap Floresta", "wait 1");
		Assert.True (Shown ("Test I"));
		Assert.False (Child ("Test I", 0).gameObject.activeInHierarchy);
		Assert.False (Save.instance.unlocked);
	}

	[Fact]
	public void ACoverShowsItsEntryAndOpensItsSummary () {
		Launch (1);
		Play ("tap StartButton", "tap Floresta", "tap 1", "tap Summary");
		Assert.Null (Object.FindObjectOfType<MapButton> ());
		Assert.Equal ("01", Find<Image> ("Imagem").sprite.name);
		Assert.Equal ("Adição", Find<Text> ("Titulo").text);
		Assert.Equal ("Junte as frutas das árvores.", Find<Text> ("Descricao").text);
		Assert.Contains ("OpenURL https://example.org/resumos/adicao", output.ToString ());
	}

	[Fact]
	public void ChallengesAndTestsHaveTheirOwnSpritesAndAnEmptyUriDisablesTheSummary () {
		Launch (5);
		Play ("tap StartButton", "tap Floresta", "tap Test IV");
		Assert.Equal ("ReviewTest 16", Scene + " " + Find<Image> ("Imagem").sprite.name);
		Open ("Floresta");
		Play ("tap Challenge I");
		Assert.Equal ("15", Find<Image> ("Imagem").sprite.name);
		Open ("Floresta");
		Play ("tap Test I", "tap Summary");
		Assert.Equal ("17", Find<Image> ("Imagem").sprite.name);
		Assert.False (Find<Button> ("Summary").interactable);
		Assert.DoesNotContain ("OpenURL", output.ToString ());
	}

	[Fact]
	public void TheWorldMapStartsOnTheReachedScreenAndSwipesWithinItsEnds () {
		Launch (5);
		Play ("tap StartButton");
		// The view's half width is 5 × 540 / 960 = 2.8125, and the map's two screens sit at
		// ±2.8125.
		Assert.Equal (2.8125f, CameraX, 3);
		// A 30-pixel drag is too short to switch screens.
		Play ("drag 30");
		Assert.Equal (2.8125f, CameraX, 3);
		// The first 200-pixel drag moves one screen, and the second runs into the end.
		Play ("drag 200", "drag 200");
		Assert.Equal (-2.8125f, CameraX, 3);
		Play ("drag -200", "drag -200");
		Assert.Equal (2.8125f, CameraX, 3);
	}

	[Fact]
	public void ProgressPastTheLastThresholdStartsOnTheFirstScreen () {
		Launch (6);
		Play ("tap StartButton");
		Assert.Equal (-2.8125f, CameraX, 3);
	}

	[Fact]
	public void TheScenarioMapPansAgainstTheDragWithinItsEdges () {
		Launch (1);
		Play ("tap StartButton", "tap Floresta");
		// ±5.625, twice the half width, are the edges of the three-screen map, and the view moves
		// against the drag.
		Assert.Equal (-5.625f, CameraX, 3);
		Play ("drag -200");
		Assert.Equal (-3.625f, CameraX, 3);
		Play ("drag -2000");
		Assert.Equal (5.625f, CameraX, 3);
		Play ("drag 2000");
		Assert.Equal (-5.625f, CameraX, 3);
	}

	[Fact]
	public void TheCarouselMovesOneImageWithinItsEnds () {
		Launch ();
		Open ("Exercicio");
		Play ("drag -200", "drag -200", "drag -200");
		// Three images 100 apart, so the offset stops at -200. The 30-pixel drag that follows
		// leaves it in place.
		Assert.Equal (-200, Find<RectTransform> ("Carrossel").offsetMin.x);
		Play ("drag 30", "drag 200");
		Assert.Equal (-100, Find<RectTransform> ("Carrossel").offsetMin.x);
	}

	[Fact]
	public void ALineStaysFromAToBAndOneReleasedElsewhereIsDiscarded () {
		Launch ();
		Open ("Exercicio");
		Play ("draw 0 1", "draw 1 -");
		var lines = Object.FindObjectsOfType<LineRenderer> ();
		Assert.Single (lines);
		// With the camera at the origin, A0's image at (90, 700) maps to about (-1.875, 2.292),
		// and B1's at (270, 300) to (0, -1.875).
		Assert.Equal ("(-1.87, 2.29, 0.00) (0.00, -1.88, 0.00)", lines[0].GetPosition (0) + " " + lines[0].GetPosition (1));
	}

	[Fact]
	public void TheRecordTextShowsTheSavedRecord () {
		PlayerPrefs.SetInt ("Record", 42);
		Launch (1);
		Assert.Equal ("Recorde: 42", Find<Text> ("Recorde").text);
	}

	[Fact]
	public void TheBugReportOpensAMailAfterItsDelay () {
		Launch ();
		Program.Do ("tap Bug");
		Assert.Contains ("OpenURL mailto:feedback@mail.example?subject=Aventura%20Matem%C3%A1tica%20-%20BUG0013_1.0&body=Descreva%20aqui%20o%20erro", output.ToString ());
		// Spaces in the mail link are encoded as %20, never as +.
		Assert.DoesNotContain ("+", output.ToString ());
	}

	[Fact]
	public void TheWebLinkOpensItsUrl () {
		Launch ();
		Play ("tap Site");
		Assert.Contains ("OpenURL https://example.org/aventura", output.ToString ());
	}

	[Fact]
	public void TheBackKeyQuitsAndTheNextLaunchContinues () {
		Launch ();
		Save.instance.UnlockNewLevel ();
		Play ("back");
		Assert.False (Application.isPlaying);
		Assert.EndsWith ("Quit" + Environment.NewLine, output.ToString ());
		// The unlock made before quitting is read back from the prefs file on relaunch.
		Launch ();
		Assert.Equal (1, Save.instance.Progress);
	}
}
