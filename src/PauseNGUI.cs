/*
 * Pauses, resumes and quits a match. Pausa freezes time and audio, turns off the ball's Jogo and
 * the camera's CamMove (both found by object name) and shrinks the HUD; Resume turns them back on.
 * Quit fades the camera out, and when the fade completes TiraFadePerdeu loads the Menu scene.
 * Escape toggles between Pausa and Resume through the pausado flag.
 */
using UnityEngine;

public class PauseNGUI : MonoBehaviour {

	public GameObject promptPause;
	public GameObject NGUIchute;
	public GameObject NGUIbarra;
	public GameObject NGUItraco;
	public GameObject NGUIfora;
	public GameObject NGUIgol;
	public GameObject NGUIplacarFundo;
	public GameObject NGUIpause;
	public GameObject fade;
	public GameObject frasePerdeu;
	public Jogo jogo;
	public bool pausado = false;

	public void Pausa () {
		promptPause.transform.localPosition = new Vector3(0,164,1);
		promptPause.transform.localScale = Vector3.zero;
		
		// Every tween in Pausa sets ignoretimescale because Time.timeScale is set to 0 below,
		// which would otherwise freeze them mid-animation.
		iTween.ScaleTo(promptPause, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5, "easeType", "easeOutBack", "ignoretimescale", true));
		
		GameObject.Find("Bola").GetComponent<Jogo>().enabled = false;
		
		GameObject.Find("Main Camera").GetComponent<CamMove>().enabled = false;
		
		
		iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		iTween.ScaleTo(NGUIfora.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		iTween.ScaleTo(NGUIgol.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack", "ignoretimescale",true));
		
		Time.timeScale = 0;
		AudioListener.pause = true;
		
		// The losing phrase shows only when player 1 trails on goals, e.g. 1–2 shows it, while 2–2
		// or 3–1 hides it.
		if(jogo.golsP1 < jogo.golsP2)
		{
			frasePerdeu.transform.localScale = new Vector3(1 , 1, 1);
		}	
		else
		{
			frasePerdeu.transform.localScale = Vector3.zero;	
		}
		
		pausado = true;
	}
	
	public void Resume(){
		// Time and audio are restored first, so the following tweens can run on scaled time
		// without ignoretimescale.
		Time.timeScale = 1;
		AudioListener.pause = false;
		
		iTween.ScaleTo(promptPause, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5, "easeType", "easeInBack", "ignoretimescale", true));
		
		GameObject.Find("Bola").GetComponent<Jogo>().enabled = true;
		
		GameObject.Find("Main Camera").GetComponent<CamMove>().enabled = true;
		
		iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5,"easeType", "easeOutBack"));
		// Shot, bar and trace controls come back only when Jogo.jogador is 1; otherwise they stay
		// hidden.
		if(GameObject.Find("Bola").GetComponent<Jogo>().jogador == 1)
		{
			iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5,"easeType", "easeOutBack"));		
			iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5,"easeType", "easeOutBack"));		
			iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5,"easeType", "easeOutBack"));
		}
		
		pausado = false;
	}
	
	public void Quit(){
		// Time must run again before the 2-second camera fade starts, since that tween uses scaled
		// time and its oncomplete is what leaves the scene.
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		TweenColor.Begin( fade, 1f, new Color(0.0f, 0.0f, 0.0f, 1f) );	
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		iTween.CameraFadeTo( iTween.Hash("amount", 1, "time", 2, "oncomplete", "TiraFadePerdeu", "oncompletetarget", this.gameObject ) );
		
		iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack"));		
		iTween.ScaleTo(NGUIplacarFundo.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack"));		
		iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack"));		
		iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack"));		
		iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale", new Vector3(0 , 0, 0), "time", 0.5,"easeType", "easeInBack"));
		
		// Quitting while behind counts as a defeat: the current cup is reset, the round goes back
		// to 1 and the lost-match count grows by one.
		if(jogo.golsP1 < jogo.golsP2)
		{
			P31Prefs.setString("CopaAtual", "NENHUMA");
			OpcoesDeJogo.Instance.round = 1;
			P31Prefs.setInt("partidasPerdidas", P31Prefs.getInt("partidasPerdidas") + 1);
		}
		
	}
	/// <summary>
	/// Called by name through the fade's oncomplete; it sets MostraAds and loads the menu scene.
	/// </summary>
	private void TiraFadePerdeu()
	{
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");	
	}
	
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(pausado == true)
			{
				Resume();
			}
			else
			{
				Pausa();	
			}
		}
		
	}
}
