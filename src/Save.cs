/*
 * A persistent singleton holds player info, progress and record across scenes. Progress and record
 * go to PlayerPrefs when changed and are flushed on pause and quit. They are read back only when
 * the "Logo" scene loads. On a first run without saved progress, the start button is relabelled
 * and sent to the Intro scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Save : MonoBehaviour {
	[HideInInspector] public PlayerData playerInfo = new PlayerData();
	int progress, record;
	[HideInInspector] public bool unlocked;
	public static Save instance;

	public string Name { get { return playerInfo.name; } }
	public string Email { get { return playerInfo.email; } }
	public string Passwd { get { return playerInfo.passwd; } }
	public int Progress { get { return progress; } }
	public int Record { get { return record; } }

	void Awake () {
		DontDestroyOnLoad (this);
		// A later copy, such as one from reloading a scene that contains this object, destroys
		// itself, leaving the first instance.
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);
	}

	public void UnlockNewLevel () {
		// MapButton or MapLocker reads this flag to play the unlock animation once, then resets
		// it.
		unlocked = true;
		progress++;
		PlayerPrefs.SetInt ("Progress", progress);
		print ("PROGRESS:"+progress);
	}
	
	public void SetNewRecord (int newRecord) {
		record = newRecord;
		PlayerPrefs.SetInt ("Record", record);
	}

	void OnApplicationPause() {
		PlayerPrefs.Save ();
	}

	void OnApplicationQuit () {
		PlayerPrefs.Save ();
	}

	void OnEnable () {
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	
	void OnDisable () {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}
	
	void OnLevelFinishedLoading (Scene scene, LoadSceneMode mode) {
		if (scene.name != "Logo")
			return;
		
		Screen.fullScreen = false;
		
		if (PlayerPrefs.HasKey ("Progress")) {
			progress = PlayerPrefs.GetInt ("Progress");
            record = PlayerPrefs.GetInt ("Record");
		} else {
			PlayerPrefs.SetInt ("Record", 0);
			GameObject.Find ("StartButton").GetComponentInChildren<Text>().text = "INICIAR";
			FindObjectOfType<LoadScene>().sceneName = "Intro";
		}
	}
}
