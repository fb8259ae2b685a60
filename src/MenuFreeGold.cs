/*
 * Animates the free gold menu (four buttons with captions, a bar, a back button and a title) in
 * and out with iTween. PoeMenu snaps every widget to zero scale before growing it, so each opening
 * plays from the same start. It ends by asking Heyzap to fetch an incentivized ad. TiraMenu runs
 * the same widgets back to zero, with the button timings mirrored.
 */
using UnityEngine;

public class MenuFreeGold : MonoBehaviour
{
	public GameObject MenuFreeGoldBotao1;
	public GameObject MenuFreeGoldBotao2;
	public GameObject MenuFreeGoldBotao3;
	public GameObject MenuFreeGoldBotao4;

	public GameObject MenuFreeGoldTexto1;
	public GameObject MenuFreeGoldTexto2;
	public GameObject MenuFreeGoldTexto3;
	public GameObject MenuFreeGoldTexto4;

	public GameObject MenuFreeGoldBarra;
	public GameObject MenuFreeGoldBack;
	public GameObject MenuFreeTitulo;

	public void PoeMenu()
	{
		// Zero x with full y and z lets the bar open sideways only, and it closes the same way.
		MenuFreeGoldBarra.transform.localScale = new Vector3(0f, 1f, 1f);

		MenuFreeGoldBotao1.transform.localScale = Vector3.zero;
		MenuFreeGoldBotao2.transform.localScale = Vector3.zero;
		MenuFreeGoldBotao3.transform.localScale = Vector3.zero;
		MenuFreeGoldBotao4.transform.localScale = Vector3.zero;

		MenuFreeGoldTexto1.transform.localScale = Vector3.zero;
		MenuFreeGoldTexto2.transform.localScale = Vector3.zero;
		MenuFreeGoldTexto3.transform.localScale = Vector3.zero;
		MenuFreeGoldTexto4.transform.localScale = Vector3.zero;

		MenuFreeGoldBack.transform.localScale = Vector3.zero;
		MenuFreeTitulo.transform.localScale = Vector3.zero;

		iTween.ScaleTo(MenuFreeGoldBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		
		// Outer buttons 1 and 4 take 0.9 s and inner buttons 2 and 3 take 0.6 s, so the row fills
		// from the middle outward. The captions use the same split.
		iTween.ScaleTo(MenuFreeGoldBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldBotao4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
	
		iTween.ScaleTo(MenuFreeGoldTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldTexto4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		// The back button and title settle last, together with the outer buttons, at 0.9 s.
		iTween.ScaleTo(MenuFreeGoldBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeTitulo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		// Fetch asks Heyzap to load an incentivized ad ahead of showing it, and it runs on every
		// opening of the menu.
		Heyzap.HZIncentivizedAd.Fetch();
	}

	public void TiraMenu()
	{
		iTween.ScaleTo(MenuFreeGoldBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
		
		// Closing reverses the split: outer buttons and captions shrink in 0.3 s and inner ones in
		// 0.6 s, so the middle disappears last.
		iTween.ScaleTo(MenuFreeGoldBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldBotao4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuFreeGoldTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldTexto4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		
		// The back button and title vanish in 0.3 s, before the bar finishes its 0.5 s collapse.
		iTween.ScaleTo(MenuFreeGoldBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeTitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
	}

}
