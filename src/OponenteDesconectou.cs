/*
 * Shows the disconnect message when the opponent drops: it sets that prompt key, calls TiraPrompt
 * and switches the menus to the prompt menu.
 */
using UnityEngine;

public class OponenteDesconectou : MonoBehaviour {
	
	public GameObject lente;
	public GameObject prompt;

	public void Desconectou(){
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.TiraPrompt();
		ControlaMenus.Instance.menuNovo = "PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
	}
}
