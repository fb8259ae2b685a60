/*
 * Animates the gold menu in and out. PoeMenu collapses every element, then grows four buttons,
 * their captions, a back button and an optional free-gold button with staggered easeOutBack scale
 * tweens. TiraMenu shrinks the same items with easeInBack. The class keeps no state apart from its
 * inspector references, and PoeMenu resets every scale before it tweens, so it can be called again
 * after TiraMenu without leftovers.
 */
using UnityEngine;

public class MenuMoreGold : MonoBehaviour {

	public GameObject MenuMoreGoldBotao1;
	public GameObject MenuMoreGoldBotao2;
	public GameObject MenuMoreGoldBotao3;
	public GameObject MenuMoreGoldBotao4;
	
	public GameObject MenuMoreGoldTexto1;
	public GameObject MenuMoreGoldTexto2;
	public GameObject MenuMoreGoldTexto3;
	public GameObject MenuMoreGoldTexto4;
	
	public GameObject MenuMoreGoldBarra;

	public GameObject MenuMoreGoldBack;

	public GameObject MenuMoreGoldFreeGold;



	public void PoeMenu() {
		// Only the bar's x scale is zeroed, so it unfolds sideways while the buttons and captions
		// grow from a point.
		MenuMoreGoldBarra.transform.localScale = new Vector3(0, 1, 1);
		
		MenuMoreGoldBotao1.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao2.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao3.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao4.transform.localScale = Vector3.zero;
		
		MenuMoreGoldTexto1.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto2.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto3.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto4.transform.localScale = Vector3.zero;

		MenuMoreGoldBack.transform.localScale = Vector3.zero;

		// A Unity object reference tests false when it is unassigned or destroyed. This menu
		// therefore works in scenes without a free-gold button, and every use of that button is
		// guarded the same way.
		if(MenuMoreGoldFreeGold) {
			MenuMoreGoldFreeGold.transform.localScale = Vector3.zero;
		}
		
		iTween.ScaleTo(MenuMoreGoldBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));


		
		// The outer pair (1 and 4) takes 0.9 s and the inner pair 0.6 s, so the middle items
		// settle first and the outer ones last.
		iTween.ScaleTo(MenuMoreGoldBotao1, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao2, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao3, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao4, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		
		iTween.ScaleTo(MenuMoreGoldTexto1, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto2, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto3, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto4, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		
		iTween.ScaleTo(MenuMoreGoldBack, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));


		if(MenuMoreGoldFreeGold) {
			iTween.ScaleTo(MenuMoreGoldFreeGold, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		}
	}

	public void TiraMenu() {
		
		// The exit reverses the timing: the outer pair takes 0.3 s and the inner pair 0.6 s. The z
		// scale stays at 1 while x and y go to 0.
		iTween.ScaleTo(MenuMoreGoldBarra, iTween.Hash("scale", new Vector3(0, 1, 1), "time", 0.5f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuMoreGoldBotao1, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao2, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao3, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao4, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuMoreGoldTexto1, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto2, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto3, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto4, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuMoreGoldBack, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));

		if(MenuMoreGoldFreeGold) {
			iTween.ScaleTo(MenuMoreGoldFreeGold, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		}
	}
}
