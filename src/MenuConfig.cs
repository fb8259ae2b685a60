/*
 * Animates the settings menu (three buttons, three labels, a bar and a back button) in and out.
 * Before showing it, PoeMenu sets the sound label from the saved Som preference. PoeMenu sets
 * every scale to zero, writes the text, and then starts grow tweens; TiraMenu starts shrink tweens
 * on the same objects.
 */
using UnityEngine;

public class MenuConfig : MonoBehaviour {


	public GameObject MenuConfigBotao1;
	public GameObject MenuConfigBotao2;
	public GameObject MenuConfigBotao3;
	public GameObject MenuConfigTexto1;
	public GameObject MenuConfigTexto2;
	public GameObject MenuConfigTexto3;
	public GameObject MenuConfigBarra;
	public GameObject MenuConfigBack;


	
	public void PoeMenu(){
		
		// The bar collapses only on x; everything else goes to zero so each opening animates from
		// nothing.
		MenuConfigBarra.transform.localScale = new Vector3(0f,1f,1f);
		MenuConfigBotao1.transform.localScale = Vector3.zero;
		MenuConfigBotao2.transform.localScale = Vector3.zero;
		MenuConfigBotao3.transform.localScale = Vector3.zero;
		MenuConfigTexto1.transform.localScale = Vector3.zero;
		MenuConfigTexto2.transform.localScale = Vector3.zero;
		MenuConfigTexto3.transform.localScale = Vector3.zero;
		MenuConfigBack.transform.localScale = Vector3.zero;

		// Only a stored value of exactly 1 shows SoundsOn. A 0, any other number, or a missing key
		// (GetInt returns 0) shows SoundsOff. The text is set while the label is still at zero
		// scale.
		if(PlayerPrefs.GetInt("Som") == 1){
			MenuConfigTexto2.GetComponent<UILabel>().text = Localization.Get("SoundsOn");
		} else {
			MenuConfigTexto2.GetComponent<UILabel>().text = Localization.Get("SoundsOff");
		}

		
		iTween.ScaleTo(MenuConfigBarra, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5f, "easeType", "easeOutBack"));
		// The middle row (Botao2, Texto2) arrives in 0.6 s, the outer rows and back button in 0.9
		// s, and the bar in 0.5 s.
		iTween.ScaleTo(MenuConfigBotao1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigBotao2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigBotao3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigTexto1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigTexto2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigTexto3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuConfigBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		
	}
	
	public void TiraMenu(){
		iTween.ScaleTo(MenuConfigBarra, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.5f, "easeType", "easeInBack"));
		// On closing the timing changes: the middle row takes 0.6 s, the outer rows and back
		// button 0.3 s, and the bar 0.5 s.
		iTween.ScaleTo(MenuConfigBotao1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigBotao2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigBotao3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigTexto1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigTexto2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigTexto3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuConfigBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
	}
	
	
}
