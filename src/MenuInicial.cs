/*
 * Runs the start menu. Start refreshes the points and coin displays and places three buttons and
 * their captions in a row. PoeMenu resets the shared game options to a single-player match against
 * the CPU, then grows every element in with staggered scale tweens. TiraMenu shrinks them out
 * again. PoeMenu also reads the saved "tutorial" step: it disables the button colliders and starts
 * a coroutine that re-enables only the button the tutorial points at. A separate coroutine may
 * show an interstitial ad and mutes the global audio listener while the ad plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Heyzap;
using Prime31;

public class MenuInicial : MonoBehaviour {

	public GameObject MenuInicialBotao1; 
	public GameObject MenuInicialBotao2;
	public GameObject MenuInicialBotao3;
	public GameObject MenuInicialBotao4;
	public GameObject MenuInicialTexto1; 
	public GameObject MenuInicialTexto2;
	public GameObject MenuInicialTexto3;
	public GameObject MenuInicialTexto4;
	public GameObject MenuInicialBotaoConfig;
	public GameObject MenuInicialBotaoStats;
	public GameObject MenuInicialBotaoAchievements;
	public GameObject MenuInicialBotaoLeaderboard;
	public GameObject MenuInicialConectaFacebook;

	public GameObject MenuInicialBarra;

	public GameObject MenuInicialLogo;

	public GameObject MenuInicialNotificacoes;
	public UILabel MenuInicialTextoNotif;
	public UISprite MaoTutorial;
	public UISprite CadeadoOD;

	/// <summary>
	/// Awake runs before Start, so the coin display's Atualiza call in Start happens with comSom
	/// off. Start sets it back to true right after that call.
	/// </summary>
	void Awake() {
		AtualizaMoedas.Instance.comSom = false;

	}

	void Start () {
		AtualizaPontos.Instance.Atualiza();
		AtualizaMoedas.Instance.Atualiza();
		AtualizaPontos.Instance.Retira();

		AtualizaMoedas.Instance.comSom = true;

		// Wins plus losses must reach 2 to hide the lock overlay. For example, 1 win and 1 loss
		// gives 2 and hides it, while a single win keeps it visible.
		if((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasPerdidas")) >= 2) {
			CadeadoOD.transform.localScale = Vector3.zero;
		}

		MenuInicialBotaoAchievements.GetComponent<UISprite>().spriteName = "ACHIEVEMENTS";
		MenuInicialBotaoLeaderboard.GetComponent<UISprite>().spriteName = "LEADERBOARD";

		// The hand starts at y -305, under the middle button. Tutorial2 moves it to x -350, under
		// the first button.
		MaoTutorial.transform.localPosition = new Vector3(0, -305, 1);

		// The three buttons sit at x -350, 0 and 350, and their captions sit 142 units lower (-115
		// to -257). Botao3 and Texto3 are not positioned here.
		MenuInicialBotao1.transform.localPosition = new Vector3(-350, -115, 0);
		MenuInicialBotao2.transform.localPosition = new Vector3(0, -115, 0);
		MenuInicialBotao4.transform.localPosition = new Vector3(350, -115, 0);

		MenuInicialTexto1.transform.localPosition = new Vector3(-350, -257, 0);
		MenuInicialTexto2.transform.localPosition = new Vector3(0, -257, 0);
		MenuInicialTexto4.transform.localPosition = new Vector3(350, -257, 0);
		
	}
	
	/// <summary>
	/// The options are reset before anything is shown, so a challenge, multiplayer or server mode
	/// chosen earlier does not carry over into the next match from this menu.
	/// </summary>
	public void PoeMenu() {
		OpcoesDeJogo.Instance.CHALLENGE = false;
		OpcoesDeJogo.Instance.MULTIPLAYER = false;
		OpcoesDeJogo.Instance.SERVER = false;
		OpcoesDeJogo.Instance.SorteioServer = 0;
		OpcoesDeJogo.Instance.CPU = true;

		AtualizaNomeGC.Instance.Retira();

		// Everything is collapsed first so the tweens below grow it from nothing. The bar is
		// zeroed only on x, so it unfolds sideways while the other items grow from a point.
		MenuInicialBarra.transform.localScale = new Vector3(0, 1, 1);

		MenuInicialBotao1.transform.localScale = Vector3.zero;
		MenuInicialBotao2.transform.localScale = Vector3.zero;
		MenuInicialBotao3.transform.localScale = Vector3.zero;
		MenuInicialBotao4.transform.localScale = Vector3.zero;

		MenuInicialTexto1.transform.localScale = Vector3.zero;
		MenuInicialTexto2.transform.localScale = Vector3.zero;
		MenuInicialTexto3.transform.localScale = Vector3.zero;
		MenuInicialTexto4.transform.localScale = Vector3.zero;
		MenuInicialTexto4.transform.localScale = Vector3.zero;

		MenuInicialBotaoConfig.transform.localScale = Vector3.zero;
		MenuInicialBotaoStats.transform.localScale = Vector3.zero;
		MenuInicialBotaoAchievements.transform.localScale = Vector3.zero;
		MenuInicialBotaoLeaderboard.transform.localScale = Vector3.zero;

		MenuInicialLogo.transform.localScale = Vector3.zero;

		MaoTutorial.transform.localScale = Vector3.zero;

		// The badge is hidden when no achievements are pending. Otherwise it shows the stored
		// count. AtualizaAchievements grows it back later.
		if(P31Prefs.getInt("qtdAchievements") == 0) {
			MenuInicialNotificacoes.transform.localScale = Vector3.zero;
		} else {
			MenuInicialTextoNotif.text = P31Prefs.getInt("qtdAchievements").ToString();
		}

		// Durations range from 0.5 to 0.9 s, so the items settle at different moments. easeOutBack
		// overshoots slightly before it settles at scale 1.
		iTween.ScaleTo(MenuInicialBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuInicialBotao1, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotao2, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotao4, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuInicialBotaoConfig, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoStats, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoLeaderboard, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.8f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoAchievements, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));

		// The connect button is not reset to zero in this method. Without a valid session it grows
		// to full size; with one it keeps whatever scale it already had.
		if(!FacebookCombo.isSessionValid()) {
			iTween.ScaleTo(MenuInicialConectaFacebook, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.8f, "easeType", "easeOutBack"));
		}

		iTween.ScaleTo(MenuInicialLogo, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuInicialTexto1, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialTexto2, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialTexto4, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));

		// The shared flag is cleared as soon as the coroutine starts, so one set of the flag gives
		// at most one ad attempt. The coroutine applies its own further conditions.
		if(OpcoesDeJogo.Instance.MostraAds){
			StartCoroutine("MostraAds");
			OpcoesDeJogo.Instance.MostraAds = false;
		}

		// Step 0 is the first tutorial step. Every menu button's collider is turned off, and
		// Tutorial turns back on only Botao2 after one second, so the player can tap just that
		// button.
		if(P31Prefs.getInt("tutorial") == 0) {
			StartCoroutine("Tutorial");

			MenuInicialBotao1.collider.enabled = false;
			MenuInicialBotao2.collider.enabled = false;
			MenuInicialBotao3.collider.enabled = false;
			MenuInicialBotao4.collider.enabled = false;
			MenuInicialBotaoConfig.collider.enabled = false;
			MenuInicialBotaoStats.collider.enabled = false;
			MenuInicialBotaoAchievements.collider.enabled = false;
			MenuInicialBotaoLeaderboard.collider.enabled = false;
		}

		// Step 2 runs only once the player has at least 2 wins. For example, with 1 win it waits.
		// Tutorial2 re-enables only Botao1.
		if(P31Prefs.getInt("tutorial") == 2 && P31Prefs.getInt("partidasGanhas") >= 2) {
			StartCoroutine("Tutorial2");

			MenuInicialBotao1.collider.enabled = false;
			MenuInicialBotao2.collider.enabled = false;
			MenuInicialBotao3.collider.enabled = false;
			MenuInicialBotao4.collider.enabled = false;
			MenuInicialBotaoConfig.collider.enabled = false;
			MenuInicialBotaoStats.collider.enabled = false;
			MenuInicialBotaoAchievements.collider.enabled = false;
			MenuInicialBotaoLeaderboard.collider.enabled = false;
		}
	}

	/// <summary>
	/// Hidden items shrink to (0,0,1) with easeInBack, and the bar collapses only on x. The
	/// notification badge is not touched here. The connect button shrinks whether or not a session
	/// exists.
	/// </summary>
	public void TiraMenu() {
		iTween.ScaleTo(MenuInicialBarra, iTween.Hash("scale", new Vector3(0, 1, 1), "time", 0.5f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuInicialBotao1, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao2, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao3, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao4, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuInicialTexto1, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto2, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto3, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto4, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuInicialBotaoConfig, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoStats, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoAchievements, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoLeaderboard, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		
		iTween.ScaleTo(MenuInicialConectaFacebook, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuInicialLogo, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));

		iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5f, "easeType", "easeInBack"));
	}

	/// <summary>
	/// There is no zero check here, so a stored count of 0 still grows the badge and shows "0".
	/// </summary>
	public void AtualizaAchievements() {
		iTween.ScaleTo(MenuInicialNotificacoes, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "easeType", "easeOutBack"));

		MenuInicialTextoNotif.text = P31Prefs.getInt("qtdAchievements").ToString();
	}

	/// <summary>
	/// Waits 2 s, loads the coin count, adds 50, and saves the result under the same tag with
	/// encryption. It then mirrors the value into the shared options and refreshes the display. For
	/// example, 120 stored becomes 170 saved and shown.
	/// </summary>
	IEnumerator DaMoedas() {
		yield return new WaitForSeconds(2);

		int moedas;

		moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");

		ES2.Save(moedas + 50, "minisoccer.txt?encrypt=true&tag=moedas");

		OpcoesDeJogo.Instance.moedas = moedas + 50;

		AtualizaMoedas.Instance.Atualiza();
	}

	/// <summary>
	/// GameObject.Find returns null when no active object has the given name. FraseTutorial and
	/// MaoTutorial0 must therefore be active in the scene, or these lines throw. The one-second
	/// wait lets the menu tweens play before the button and prompt come back.
	/// </summary>
	IEnumerator Tutorial() {
		GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial1");
		GameObject.Find("MaoTutorial0").transform.localScale = new Vector3(1, 1, 1);

		yield return new WaitForSeconds(1);

		MenuInicialBotao2.collider.enabled = true;

		AnimaPrompts.Instance.tutorial = true;
		AnimaPrompts.Instance.qualPrompt = "Tutorial";
		AnimaPrompts.Instance.PoePrompt();
	}

	/// <summary>
	/// Hides the first-step hand and moves MaoTutorial to x -350, which matches Botao1's x set in
	/// Start, so it points at the button this step re-enables.
	/// </summary>
	IEnumerator Tutorial2() {
		GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial5");
		GameObject.Find("MaoTutorial0").transform.localScale = new Vector3(0, 0, 0);
		
		MaoTutorial.transform.localPosition = new Vector3(-350, -305, 0);

		yield return new WaitForSeconds(1);

		MenuInicialBotao1.collider.enabled = true;
		
		AnimaPrompts.Instance.tutorial = true;
		AnimaPrompts.Instance.qualPrompt = "Tutorial";
		AnimaPrompts.Instance.PoePrompt();
	}


	IEnumerator MostraAds() {
		// Sets the global AudioListener volume to 0 when the ad shows or its audio starts. It
		// restores full volume on hide, on audio end or on a failed fetch, but only when
		// PlayerPrefs "Som" is 1, so a player who turned sound off stays muted.
		HZInterstitialAd.AdDisplayListener listener = delegate (string adState, string adTag) {
			if( adState.Equals("show") )
			{
				AudioListener.volume = 0;
			}
			if( adState.Equals("hide") && PlayerPrefs.GetInt("Som") == 1 )
			{
				AudioListener.volume = 1;
			}
			if (adState.Equals("audio_starting"))
			{
				AudioListener.volume = 0;
			}
			if (adState.Equals("audio_finished") && PlayerPrefs.GetInt("Som") == 1)
			{
				AudioListener.volume = 1;
			}
			if (adState.Equals("fetched_failed") && PlayerPrefs.GetInt("Som") == 1)
			{
				AudioListener.volume = 1;
			}
		};

		yield return new WaitForSeconds(1);

		// An ad shows only when there is no "compra" key, the "Ads" counter is 3 or more, and an
		// interstitial is available. The listener is attached after Show is called.
		if(!P31Prefs.hasKey("compra") && (P31Prefs.getInt("Ads") > 2) && HZInterstitialAd.isAvailable()) {
			HZInterstitialAd.Show();
			HZInterstitialAd.SetDisplayListener(listener);
		}
	}
}
