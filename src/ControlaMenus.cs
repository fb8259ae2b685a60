using UnityEngine;

/// <summary>
/// Switches the menu panels: the panel now shown gets TiraMenu and the object named menuNovo gets
/// PoeMenu, and becomes the one shown. The scene opens with menuAtual shown.
/// </summary>
public class ControlaMenus : MonoBehaviour {
	private static ControlaMenus instancia;

	/// <summary>The menus of this scene; found when asked before it woke.</summary>
	public static ControlaMenus Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<ControlaMenus>();
			}
			return instancia;
		}
	}

	public string menuAtual = "MenuInicial"; //Painel que está na tela
	public string menuNovo; //Painel que vai entrar

	void Awake () {
		instancia = this;
	}

	// The first panel comes in when the scene opens (after a match too, so MenuInicial resets the
	// match mode and shows its ad).
	void Start () {
		GameObject.Find(menuAtual).SendMessage("PoeMenu", SendMessageOptions.DontRequireReceiver);
	}

	public void TrocaMenus () {
		GameObject atual = GameObject.Find(menuAtual);
		if (atual != null) {
			atual.SendMessage("TiraMenu", SendMessageOptions.DontRequireReceiver);
		}
		GameObject.Find(menuNovo).SendMessage("PoeMenu", SendMessageOptions.DontRequireReceiver);
		menuAtual = menuNovo;
	}
}
