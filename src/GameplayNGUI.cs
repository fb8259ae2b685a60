/*
 * Drives the end-of-match screens: losing, advancing to the next round, winning the cup, and
 * paying coins for extra time or a continue. Each path changes the coin balance stored through
 * ES2, copies the new total into OpcoesDeJogo.Instance.moedas and refreshes the AtualizaMoedas
 * display. It then either restores play on the Jogo and CamMove components or fades the screen and
 * loads another scene. Scene loads run from iTween oncomplete callbacks named by string, so the
 * TiraFade methods must keep their names and stay on this gameObject. Cup progress lives both in
 * P31Prefs and in OpcoesDeJogo, and the reset paths write both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class GameplayNGUI : MonoBehaviour
{
	public GameObject promptPerdeu;
	public GameObject promptGanhou;
	public GameObject fade;
	public Jogo jogoScript;
	public CamMove camScript;
	public UISprite NGUItraco;
	public UISprite NGUIbarra;
	public UIButton NGUIchute;
	public UISprite NGUIplacarFundo;
	public UISprite NGUIpause;
	public GameObject minhasMoedas;
	public GameObject animaBarra;
	public UISprite tacaWin;
	public UISprite tacaLose;
	public GameObject lentePrompt;
	public GameObject fundoPrompt;
	public GameObject promptSemDinheiro;

	/// <summary>
	/// Scratch copy of the balance just read from ES2; every action reloads it before use rather
	/// than trusting an earlier value.
	/// </summary>
	private int moedas;
	/// <summary>
	/// Coin costs set in the Inspector; a price equal to the balance is affordable and leaves zero.
	/// </summary>
	public int precoExtratime;
	public int precoContinue;

	void Start() {
		if(tacaWin != null) {
			// Sprite names are built by appending the cup key, e.g. a qualCopa of BRASIL selects
			// COPABRASIL; only tacaWin is null-checked, so tacaLose must be assigned whenever
			// tacaWin is.
			tacaWin.spriteName = "COPA" + OpcoesDeJogo.Instance.qualCopa;
			tacaLose.spriteName = "COPA" + OpcoesDeJogo.Instance.qualCopa;
		}
	}
	
	public void QuitPerdeu() {
		TweenColor.Begin(fade, 1f, new Color(0, 0, 0, 1f));
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		// Losing ends the cup: the stored cup and round are reset in P31Prefs and in the in-memory
		// options alike.
		P31Prefs.setString("CopaAtual","NENHUMA");
		P31Prefs.setInt("Round",1);
		OpcoesDeJogo.Instance.qualCopa = "NENHUMA";
		OpcoesDeJogo.Instance.round = 1;
		// The scene change waits for the two-second camera fade, after which iTween calls
		// TiraFadePerdeu by name.
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "TiraFadePerdeu", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2));
	}

	void TiraFadePerdeu() {
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");
	}
	
	public void NextGanhou() {
		// Round reward by cup: 30, 50 or 70 coins; any other qualCopa gives 0 but still runs the
		// save and refresh.
		int valor = 0;
		switch (OpcoesDeJogo.Instance.qualCopa) {
		case "BRASIL":
			valor = 30;
			break;
		case "EUROPA":
			valor = 50;
			break;
		case "MUNDO":
			valor = 70;
			break;
		}
		// Read, add and write back, then mirror the same sum; e.g. 120 stored during EUROPA
		// becomes 170.
		moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		ES2.Save<int>(moedas + valor, "minisoccer.txt?encrypt=true&tag=moedas");
		OpcoesDeJogo.Instance.moedas = moedas + valor;
		AtualizaMoedas.Instance.comSom = true;
		AtualizaMoedas.Instance.Atualiza();

		// FadeIn darkens the NGUI fade at 1.2 s, while FadeTo waits 3 s before its 1 s fade, so
		// Copa loads about 4 s after the click.
		StartCoroutine("FadeIn");
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		iTween.FadeTo(fade, iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2, "delay", 2));
	}
	
	void TiraFadeGanhou() {
		OpcoesDeJogo.Instance.MostraAds = true;
		// The cup keys are not reset here, unlike QuitPerdeu and NextCampeao.
		Application.LoadLevel("Copa");
	}

	public void NextCampeao() {
		// Cup win pays 100, 300 or 500 coins.
		int valor = 0;
		switch (OpcoesDeJogo.Instance.qualCopa) {
		case "BRASIL":
			valor = 100;
			break;
		case "EUROPA":
			valor = 300;
			break;
		case "MUNDO":
			valor = 500;
			break;
		}
		moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		ES2.Save<int>(moedas + valor, "minisoccer.txt?encrypt=true&tag=moedas");
		OpcoesDeJogo.Instance.moedas = moedas + valor;
		AtualizaMoedas.Instance.comSom = true;
		AtualizaMoedas.Instance.Atualiza();

		// The reset must come after the switch above, which reads qualCopa to pick the prize.
		P31Prefs.setString("CopaAtual","NENHUMA");
		P31Prefs.setInt("Round",1);
		OpcoesDeJogo.Instance.qualCopa = "NENHUMA";
		OpcoesDeJogo.Instance.round = 1;
		StartCoroutine("FadeIn");
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		iTween.FadeTo(fade, iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeCampeao", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2));
	}

	void TiraFadeCampeao() {
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Buys 30 more seconds of the lost match if the balance covers precoExtratime; otherwise only
	/// the no-money prompt appears.
	/// </summary>
	public void Extratime() {
		moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		if(precoExtratime > moedas) {
			GameObject prompt = promptSemDinheiro;
			// The prompt starts at zero scale at local z -405, then lens, background and prompt
			// grow over 0.2, 0.5 and 0.9 s.
			prompt.transform.localScale = Vector3.zero;;
			prompt.transform.localPosition = new Vector3(0,0,-405);
			iTween.ScaleTo(lentePrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2f));
			iTween.ScaleTo(fundoPrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(prompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.9f, "easeType", "easeOutBack"));
		} else {
			// E.g. balance 100 with a price of 40 saves 60.
			ES2.Save<int>(moedas - precoExtratime, "minisoccer.txt?encrypt=true&tag=moedas");
			OpcoesDeJogo.Instance.moedas = moedas - precoExtratime;
			AtualizaMoedas.Instance.comSom = true;
			AtualizaMoedas.Instance.Atualiza();

			iTween.CameraFadeAdd();
			iTween.CameraFadeDepth(999999);
			iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 0.5f));
			iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(0,1,1), "time", 0.5f, "islocal", true));
			iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(minhasMoedas.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.3f, "easeType", "easeInBack"));

			// One recorded loss is taken back since the match resumes.
			P31Prefs.setInt("partidasPerdidas",P31Prefs.getInt("partidasPerdidas") - 1);
			
			// The camera follows whichever side jogador names; only for jogador 1 are the kick
			// button, bar and trace scaled back in.
			if(jogoScript.jogador == 2) {
				jogoScript.travaCPU = 0;
				camScript.jogador = 2;
			}
			
			if (jogoScript.jogador == 1) {
				jogoScript.travaCPU = 1;
				camScript.jogador = 1;
				iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
				iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
				iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));				
			}
			
			iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));

			// Clock restarts at 30 seconds with a matching label, and the ended, locked and
			// golden-goal flags are cleared so play resumes.
			jogoScript.t = 30f;
			jogoScript.NGUItempoJogo.text = "00:30";
			jogoScript.travaCPU = 0;
			jogoScript.acabou = 0;
			jogoScript.travado = 0;
			jogoScript.iniciado = 1;
			jogoScript.goldenGoal = 0;
			camScript.ligado = 1;
		
			iTween.ScaleTo(promptPerdeu, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.7f, "easeType", "easeInBack"));
		}
	}
	
	/// <summary>
	/// Pays precoContinue, then takes the same fade and TiraFadeGanhou route as NextGanhou, loading
	/// Copa with no reward.
	/// </summary>
	public void Continue() {
		moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		if(precoContinue > moedas) {
			GameObject prompt = promptSemDinheiro;
			prompt.transform.localScale = Vector3.zero;;
			prompt.transform.localPosition = new Vector3(0,0,-405);
			iTween.ScaleTo(lentePrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2f));
			iTween.ScaleTo(fundoPrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(prompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.9f, "easeType", "easeOutBack"));
		} else {
			ES2.Save<int>(moedas - precoContinue, "minisoccer.txt?encrypt=true&tag=moedas");
			OpcoesDeJogo.Instance.moedas = moedas - precoContinue;
			AtualizaMoedas.Instance.comSom = true;
			AtualizaMoedas.Instance.Atualiza();
			StartCoroutine("FadeIn");
			iTween.CameraFadeAdd();
			iTween.CameraFadeDepth(999999);
			iTween.FadeTo(fade, iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
			iTween.ScaleTo(minhasMoedas.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.3f, "easeType", "easeInBack"));
		}
	}
	
	/// <summary>
	/// Slides the loss prompt to local x -2200; ignoretimescale keeps it moving even when timeScale
	/// is 0.
	/// </summary>
	IEnumerator EntraExtras () {	
		iTween.MoveTo(promptPerdeu, iTween.Hash("position",new Vector3(-2200,0,1), "time",0.7f,"easeType","easeInBack", "islocal",true, "ignoretimescale", true));
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator FadeIn() {
		yield return new WaitForSeconds(1.2f);
		TweenColor.Begin(fade, 1f, new Color(0, 0, 0, 1f));
	}
}
