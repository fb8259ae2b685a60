using UnityEngine;

/// <summary>
/// Opens and closes the menu prompts: qualPrompt names the prompt object. The lens darkens the
/// menu behind a prompt; a tutorial prompt leaves it out, so the one button the tutorial points
/// at stays in view. A name opens its prompt once: with none named nothing opens, and closing
/// with none named closes the prompt that opened last.
/// </summary>
public class AnimaPrompts : MonoBehaviour {
	private static AnimaPrompts instancia;

	/// <summary>The prompts of this scene; found when asked before it woke.</summary>
	public static AnimaPrompts Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<AnimaPrompts>();
			}
			return instancia;
		}
	}

	public GameObject lente; //Fundo escuro atrás do prompt
	public string qualPrompt; //Nome do prompt a abrir ou fechar
	public bool tutorial; //O prompt é do tutorial
	private GameObject aberto; //O último prompt aberto

	void Awake () {
		instancia = this;
	}

	public void PoePrompt () {
		GameObject prompt = GameObject.Find(qualPrompt);
		if (prompt == null) {
			return;
		}
		qualPrompt = null;
		aberto = prompt;
		if (!tutorial) {
			iTween.ScaleTo(lente, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f));
		}
		prompt.transform.localScale = Vector3.zero;
		iTween.ScaleTo(prompt, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void TiraPrompt () {
		GameObject prompt = qualPrompt == null ? aberto : GameObject.Find(qualPrompt);
		iTween.ScaleTo(lente, iTween.Hash("scale", Vector3.zero, "time", 0.2f));
		if (prompt != null) {
			iTween.ScaleTo(prompt, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easeType", "easeInBack"));
		}
		tutorial = false;
	}
}
