/*
 * Animates the cup selection screen: three buttons with captions, a bar, a back button and per-cup
 * badges. PoeMenu zeroes every widget and grows it back with iTween. When the saved "tutorial"
 * value is 0, it also shows MaoTutorial, pulses it through the Tutorial coroutine and leaves only
 * the first button clickable. It then shows the badge of the cup saved under "CopaAtual", with the
 * current round from OpcoesDeJogo. TiraMenu shrinks everything, including MaoTutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuCopas : MonoBehaviour
{
	public GameObject MenuCopasBotao1;
	public GameObject MenuCopasBotao2;
	public GameObject MenuCopasBotao3;

	public GameObject MenuCopasTexto1;
	public GameObject MenuCopasTexto2;
	public GameObject MenuCopasTexto3;

	public GameObject MenuCopasBarra;
	public GameObject MenuCopasBack;

	/// <summary>
	/// TiraMenu compares this with the saved "CopaAtual"; nothing in this class assigns it.
	/// </summary>
	public string qualCopa;

	public UISprite MaoTutorial;

	public GameObject notifBrasil;
	public GameObject notifEuropa;
	public GameObject notifMundo;

	public UILabel roundBrasil;
	public UILabel roundEuropa;
	public UILabel roundMundo;

	public void PoeMenu()
	{
		// The bar starts with zero width but full height, so its tween only stretches it sideways.
		MenuCopasBarra.transform.localScale = new Vector3(0f, 1f, 1f);
		
		MenuCopasBotao1.transform.localScale = Vector3.zero;
		MenuCopasBotao2.transform.localScale = Vector3.zero;
		MenuCopasBotao3.transform.localScale = Vector3.zero;
		
		MenuCopasTexto1.transform.localScale = Vector3.zero;
		MenuCopasTexto2.transform.localScale = Vector3.zero;
		MenuCopasTexto3.transform.localScale = Vector3.zero;
		
		MenuCopasBack.transform.localScale = Vector3.zero;
		
		MaoTutorial.transform.localScale = Vector3.zero;
		
		iTween.ScaleTo(MenuCopasBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));

		// The outer buttons take 0.9 s and the middle one 0.6 s, so the middle button settles
		// first.
		iTween.ScaleTo(MenuCopasBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopasBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopasBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		iTween.ScaleTo(MenuCopasTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopasTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopasTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		if(P31Prefs.getInt("tutorial") == 0)
		{
			StartCoroutine("Tutorial");
			// With these colliders off, buttons 2 and 3 can't be hit during the tutorial. The back
			// button also stays at zero scale, because only the else branch grows it.
			MenuCopasBotao2.collider.enabled = false;
			MenuCopasBotao3.collider.enabled = false;
			
			iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		}
		else
		{
			iTween.ScaleTo(MenuCopasBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		}
		
		// Any other saved value shows no badge. Badges are never reset here, so one shown earlier
		// keeps its scale.
		switch (P31Prefs.getString("CopaAtual"))
		{
			case "BRASIL":
				notifBrasil.transform.localScale = new Vector3(1f, 1f, 1f);
				roundBrasil.text = OpcoesDeJogo.Instance.round.ToString();
				break;

			case "EUROPA":
				notifEuropa.transform.localScale = new Vector3(1f, 1f, 1f);
				roundEuropa.text = OpcoesDeJogo.Instance.round.ToString();
				break;
					
			case "MUNDO":
				notifMundo.transform.localScale = new Vector3(1f, 1f, 1f);
				roundMundo.text = OpcoesDeJogo.Instance.round.ToString();
				break;

		}



	}

	public void TiraMenu()
	{
		if(P31Prefs.getString("CopaAtual") == qualCopa)
		{
			// Runs only when the saved cup matches qualCopa. The object is found by name, so it
			// must be active to be found.
			iTween.ScaleTo(GameObject.Find("BarraMaisResources"), iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.4f, "easeType", "easeInBack"));
		}
		
		iTween.ScaleTo(MenuCopasBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopasBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.5f, "easeType", "easeInBack"));
	}
	
	IEnumerator Tutorial()
	{
		// 0.7 s outlasts the 0.5 s grow tween started in PoeMenu, so the pulse begins once
		// MaoTutorial has reached full size.
		yield return new WaitForSeconds(0.7f);
		
		// The pingpong loop swings between scale 1 and 1.2 and has no end of its own.
		iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.9f, "easeType", "easeOutBack", "looptype", "pingpong"));

	}



}
