// Stand-in for Unity's scene manager (not the engine itself): no scene files; the host lays out each scene's objects.
using System;
using System.IO;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () { return active; }

		// Every object not kept by DontDestroyOnLoad goes; the scene's name is the last part of its path.
		public static void LoadScene (string sceneName) {
			Host.Clear (false);
			active.name = Path.GetFileName (sceneName);
			Application.isPlaying = true;
			Host.layOut (sceneName);
			sceneLoaded?.Invoke (active, LoadSceneMode.Single);
		}
	}
}
