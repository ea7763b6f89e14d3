// Stand-in for Unity's UI (not the engine itself): the graphics and buttons the game's scripts use.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	// onClick is what a Unity scene wires to the button; a tap on a button that is not interactable does nothing.
	public class Button : Behaviour {
		public bool interactable = true;
		public System.Action onClick;
	}
}
