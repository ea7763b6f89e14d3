using UnityEngine;

// Gerenciador da cena atual.
public class BaseManager : MonoBehaviour {
	public static BaseManager instance;

	void Awake () {
		instance = this;
	}
}
