using UnityEngine;

/// <summary>
/// The prompt panel that ControlaMenus switches to: PoeMenu opens the prompt that
/// AnimaPrompts.qualPrompt names (the disconnect message, for instance), TiraMenu closes it.
/// </summary>
public class PromptMenu : MonoBehaviour {

	public void PoeMenu () {
		AnimaPrompts.Instance.PoePrompt();
	}

	public void TiraMenu () {
		AnimaPrompts.Instance.TiraPrompt();
	}
}
