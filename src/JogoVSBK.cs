/*
 * Runs a two-player match on the ball's own object, with all state kept in shared int flags:
 * iniciado (play live), travado (input locked), controle (kick waiting to settle) and acabou
 * (match over). Awake chooses this component or Jogo by the MULTIPLAYER option. FixedUpdate waits
 * until both sides are ready, then fades in. On the side whose turn it is (jogador equal to
 * meuJogador), it swings the power bar and a shot timer that kicks by itself when full. DoInput
 * applies the kick. When the ball sleeps, the turn passes and the clock is checked. Goal and
 * out-of-play triggers pause play, coroutines put the ball back, and Fim shows the result.
 */
using UnityEngine;
using System.Collections;

public class JogoVSBK : MonoBehaviour {
	/// <summary>
	/// The camera's forward vector sets the horizontal direction of every kick in DoInput.
	/// </summary>
	public Transform cam;
	public CamMoveVS camScriptVS;
	
	
	[Header("CONTROLES E PLACAR  _____")]
	public UISprite NGUItraco;
	public UISprite NGUIbarra;
	public UIButton NGUIchute;
	public UISprite tempoChute;
	
	public UILabel NGUIplacar;
	public UISprite NGUIflag1;
	public UISprite NGUIflag2;
	public GameObject NGUIplacarFundo;
	public GameObject NGUIplacarTimeP1Marcacao;
	public GameObject NGUIplacarTimeCPUMarcacao;
	public GameObject NGUIpause;
	public UILabel NGUItempoJogo;
	public UILabel NGUINomeP1;
	public UILabel NGUINomeCPU;
	public GameObject animaBarra;
	public GameObject animaBarraMenor;
	public GameObject NGUIbloqueio;
	public UILabel NGUINomeGCP1;
	public UILabel NGUINomeGCP2;
	
	public GameObject minhasMoedas;
	
	
	
	[Header("AVISOS _________________")]
	public UISprite NGUIgoal;
	public UILabel NGUIfora;
	public UILabel NGUIgoldenGoal;

	
	[Header("TELA WIN VS ____________")]
	public GameObject promptWin;
	public UISprite NGUIflagWin1;
	public UISprite NGUIflagWin2;
	public UILabel NGUIPlacarWin;
	
	
	[Header("TELA LOSE VS ___________")]
	public UISprite NGUIflagLose1;
	public UISprite NGUIflagLose2;
	public UILabel NGUIPlacarLose;
	public GameObject promptLose;
	
	
	[Header("TELA CAMPEAO ___________")]
	public GameObject promptCampeao;
	
	
	
	[Header("PARTICULAS _____________")]
	public ParticleEmitter particulas1;
	public ParticleEmitter particulasBola;
	
	
	[Header("OUTROS _________________")]
	public int iniciado;
	/// <summary>
	/// Set to 1 by a kick, a goal, out-of-play or the end. Set to 0 only after the ball has settled
	/// or has been put back.
	/// </summary>
	public int travado;
	/// <summary>
	/// Vira sets this to 1 half a second after a kick. FixedUpdate clears it once the sleeping ball
	/// ends the turn.
	/// </summary>
	public int controle;
	public int acabou;
	/// <summary>
	/// Once 1, the clock running out with a tie no longer ends the match, so play goes on until the
	/// next goal.
	/// </summary>
	public int goldenGoal;
	
	public Collider Gol1;
	public Collider Gol2;
	public Collider Fora;
	
	public GameObject Trave1;
	public GameObject Trave2;
	public GameObject PinosP1;
	public GameObject PinosP2;
	public GameObject laterais;
	
	public int golsP1;
	public int golsP2;
	
	
	
	
	/// <summary>
	/// Bar value, swung between about 10 and 150 by FixedUpdate and read by DoInput as the kick
	/// strength.
	/// </summary>
	public int forca = 10;
	/// <summary>
	/// 1 while the bar is rising and 0 while it is falling.
	/// </summary>
	public int forcacontrol = 1;
	/// <summary>
	/// Side whose turn it is, 1 or 2. It is compared with meuJogador to decide whether this screen
	/// shows the kick controls.
	/// </summary>
	public int jogador = 1;
	/// <summary>
	/// Side this screen plays: 1 on the server and 2 on the client, as set in Awake.
	/// </summary>
	public int meuJogador = 1;
	/// <summary>
	/// Added to varTempoChute on every fixed step. At 0.0012 the timer fills after about 834 steps,
	/// which is about 16.7 s at a 0.02 s step.
	/// </summary>
	private float taxaTempoChute = 0.0012f;
	public int taxaForca = 110;
		
	
	/// <summary>
	/// Match clock in seconds. It counts down only while the ball is moving.
	/// </summary>
	public float t = 60;
	public float varTempoChute;
	
	
	public TrailRenderer trail;
	public GameObject fogo;
	public GameObject fogoCopia;
	public ParticleSystem fogosartificio;
	public ParticleSystem fogosartificioCampeao;
	
	
	// Audios
	public AudioSource audioGol;
	public AudioSource audioChute;
	public AudioSource audioFora;
	public AudioSource audioBate;
	public AudioSource audioTrave;
	public AudioSource audioAcabou;
	public AudioSource audioTiro;
	public AudioSource audioFogos;
	public AudioSource audioGolExplosao;
	
	/// <summary>
	/// Restart spot for out-of-play, filled in by OnTriggerEnter and used by foraFunc.
	/// </summary>
	private float saiuX;
	private float saiuZ;
	
	
	
	
	public Material pinos1;
	public Material pinos2;
	public GameObject goleiroP1;
	public GameObject goleiroP2;
	/// <summary>
	/// Lerp factors for each keeper following the ball. Start sets them from skills.
	/// </summary>
	private float rapidezGoleiroP1 = 3f;
	private float rapidezGoleiroP2 = 3f;
	private float posicaoX;
	
	public int controleBola;
	
	/// <summary>
	/// These three flags gate the start. This side's flag and the other side's flag must both be 1,
	/// and controleInicio makes the fade-in run only once.
	/// </summary>
	public int meuControleInicio = 0;
	public int controleInicioAdversario = 0;
	private int controleInicio = 0;
	
	/// <summary>
	/// Divisors for a kick's vertical impulse, forca / randForca. A larger divisor gives a lower
	/// shot.
	/// </summary>
	private float forca1 = 3.2f;
	private float forca2 = 4.7f;
	private float forca3 = 6.3f;
	private float forca4 = 8.2f;
	private float forca5 = 10f;
	
	public GiraEstrelas estrela1;
	public GiraEstrelas estrela2;
	public GiraEstrelas estrela3;
	public GiraEstrelas estrela4;
	public GiraEstrelas estrela5;
	public GiraEstrelas estrela6;
	
	
	void Awake () {
		// In multiplayer this component and CamMoveVS take over, and the single-player Jogo and
		// CamMove are turned off. Otherwise the reverse happens, and this script stops itself.
		if(OpcoesDeJogo.Instance.MULTIPLAYER)
		{
			OpcoesDeJogo.Instance.CPU = false;
			
			cam.GetComponent<CamMove> ().enabled = false;
			GetComponent<Jogo> ().enabled = false;
			
			cam.GetComponent<CamMoveVS> ().enabled = true;
			this.enabled = true;
			
			print("SERVER: " + OpcoesDeJogo.Instance.SERVER);
			// The client is side 2, so its own name goes in the second name label and the
			// opponent's name in the first.
			if(!OpcoesDeJogo.Instance.SERVER)
			{
				meuJogador = 2;
				
				
				NGUINomeGCP2.text = PlayerPrefs.GetString("nomeGC");
				NGUINomeGCP1.text = OpcoesDeJogo.Instance.nomeGCOP;
			}
			else
			{
				meuJogador = 1;
				
				
				NGUINomeGCP1.text = PlayerPrefs.GetString("nomeGC");
				NGUINomeGCP2.text = OpcoesDeJogo.Instance.nomeGCOP;
			}
		}
		else
		{
			cam.GetComponent<CamMove> ().enabled = true;
			GetComponent<Jogo> ().enabled = true;
			
			cam.GetComponent<CamMoveVS> ().enabled = false;
			this.enabled = false;
		}
		
		// The blocking overlay stays opaque until FixedUpdate removes it, once both sides are
		// ready.
		NGUIbloqueio.GetComponent<UISprite>().alpha = 1;
			
		
		Loading.Instance.AbreLoading(1);
			
		
		// Slot 1 and pins1 always show side 1's team. On the client, the team names are swapped so
		// the server's team (TIMECPU) lands in slot 1.
		if(meuJogador == 1)
		{
			NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
			pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof(Texture)) as Texture);
			NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
			pinos2.SetTexture("_MainTex", Resources.Load (OpcoesDeJogo.Instance.TIMECPU, typeof (Texture)) as Texture);
			NGUINomeP1.text = OpcoesDeJogo.Instance.TIMEP1;
			NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMECPU;
		}
		else
		{
			NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
			pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof(Texture)) as Texture);
			NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
			pinos2.SetTexture("_MainTex", Resources.Load (OpcoesDeJogo.Instance.TIMEP1, typeof (Texture)) as Texture);
			NGUINomeP1.text = OpcoesDeJogo.Instance.TIMECPU;
			NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMEP1;
		}	
		
		//
		//Bola
		this.renderer.material.SetTexture("_MainTex", Resources.Load("bola" + ES2.Load<int>("minisoccer.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);
		
		
		//
		//Avisos
		NGUIgoal.enabled = false;
		NGUIfora.enabled = false;

		Gol1.renderer.enabled = false;
		Gol2.renderer.enabled = false;
		
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume",0.4f, "time",3));
		
		// Creates the first fire effect, which DoInput and AdicionaFogo call through fogoCopia.
		resetaFogo();
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	

	// Use this for initialization
	void Start () {
		
		if(OpcoesDeJogo.Instance.CPU == false){
			
			// Marks this side as ready. Actual play waits for RecebeControleInicio to mark the
			// other side.
			meuControleInicio = 1;
			
			// The HUD is hidden by zero scale. TiraFade and MostraGUI scale it back up to 1.
			minhasMoedas.transform.localScale = Vector3.zero;
			NGUIchute.transform.localScale = Vector3.zero;
			NGUIbarra.transform.localScale = Vector3.zero;
			NGUItraco.transform.localScale = Vector3.zero;
			NGUIplacarFundo.transform.localScale= Vector3.zero;
			NGUIpause.transform.localScale = Vector3.zero;
			animaBarra.transform.localScale = new Vector3 (0,1,1);
			animaBarraMenor.transform.localScale = new Vector3 (0,1,1);
			animaBarra.transform.localPosition = new Vector3 (0,296,0);
			NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
			NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
			
			
			// A higher skill1 slows the bar. For example, skill1 = 5 gives taxaForca = 80.
			taxaForca = 90 - OpcoesDeJogo.Instance.skill1 * 2;
			
			if(!OpcoesDeJogo.Instance.SERVER) {
				// goleiroP1 always uses side 1's skill3, so the skills are swapped on the client.
				// For example, skill3 = 4 gives a speed of 5 - 2 = 3.
				rapidezGoleiroP1 = 5 - OpcoesDeJogo.Instance.skillOP3*0.5f;
				rapidezGoleiroP2 = 5 - OpcoesDeJogo.Instance.skill3*0.5f;
			} else {
				rapidezGoleiroP1 = 5 - OpcoesDeJogo.Instance.skill3*0.5f;
				rapidezGoleiroP2 = 5 - OpcoesDeJogo.Instance.skillOP3*0.5f;
			}
			
			// A higher skill4 gives more time to shoot. For example, skill4 = 3 gives 0.001 per
			// step, which is 1000 steps to fill.
			taxaTempoChute = 0.0012f - OpcoesDeJogo.Instance.skill4/15000f;
			// skill2 raises the low ends of the lift ranges and lowers forca3 and forca4. For
			// example, skill2 = 4 gives forca1 = 3.7.
			forca1 = 3.2f + OpcoesDeJogo.Instance.skill2/8f;
			forca2 = 4.7f + OpcoesDeJogo.Instance.skill2/10;
			forca3 = 6.3f - OpcoesDeJogo.Instance.skill2/20;
			forca4 = 8.2f - OpcoesDeJogo.Instance.skill2/14;
		}
	}
	
	public void RecebeControleInicio(string data){
		// Only the exact text "OK" marks the opponent ready; any other text is ignored.
		if(data == "OK"){
			controleInicioAdversario = 1;
		}
	}
	
	public void Acabou(string data){
		
		// The acabou guard makes the end run only once, whether it is started here or by the local
		// clock check.
		if(acabou != 1) {
			
			travado = 1;
			audioAcabou.Play();
			iniciado = 0;
			acabou = 1;
			StartCoroutine("Fim");
		}

	}
	
	public void Golden(string data) {
		
		// Starts golden goal with no check of score or clock. TiraGolden shrinks the banner again
		// after the scale-in ends.
		audioFora.Play();
		iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 1.5f, "oncomplete","TiraGolden", "easeType", "easeOutBack", "oncompletetarget", this.gameObject));
		goldenGoal = 1;
	}
	
	
	/// <summary>
	/// Runs as the callback of the fade started in FixedUpdate. It sets iniciado to 1, which lets
	/// the turn logic run.
	/// </summary>
	void TiraFade () {
		iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
		
		// The kick controls grow only on the screen of the side that kicks first.
		if(meuJogador == jogador) {
			iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
		}
		Loading.Instance.FechaLoading();
		iniciado = 1;
		camScriptVS.ligado = 1;
	}
	
	
	
	/// <summary>
	/// Disabling the button's collider stops repeat presses. The collider is turned back on while
	/// the opponent's ball rests. Passing 0 makes DoInput use the current bar value.
	/// </summary>
	public void Chute() {
		
		
		if(meuJogador == jogador) {
			NGUIchute.collider.enabled = false;
			
			
			DoInput(0);
			
		}
		
	}
	
	
	public void MostraGUI () {
		// Does nothing after the match has ended, so the controls stay hidden behind the result
		// screen.
		if(acabou != 1) {
			NGUIchute.enabled = true;
			iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
		}

	}
	

	void FixedUpdate () {
		
		if(OpcoesDeJogo.Instance.CPU == false)
		{
			// The score is redrawn on every fixed step, so goals need no separate update.
			NGUIplacar.text = (golsP1) + "  " + (golsP2);
			
			//Entra aqui quando está tudo pronto! Os 2 estão conectados!
			if(meuControleInicio == 1 && controleInicioAdversario == 1 && controleInicio == 0)
			{
				controleInicio = 1;
				
				iTween.CameraFadeAdd();
				iTween.CameraFadeDepth(999999);
				NGUIbloqueio.transform.localScale = new Vector3 (0,0,0);
				iTween.CameraFadeFrom(iTween.Hash("amount",1,"time",2, "oncomplete","TiraFade", "oncompletetarget", this.gameObject));
			}
		
		
		
		
			//Se for o jogador entra aqui a cada frame
			if(meuJogador == jogador && controleInicio == 1)
			{
				if(iniciado == 1) {
				
				//Logica da barra bouncing para chutar
				if(forcacontrol == 1) 
				{
					// With a 0.02 s step and taxaForca = 110, each step adds round(4.84) = 5. The
					// bar then takes about 28 steps from 10 to 150.
					forca += Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				}
				
				else {
					forca -= Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				}
				
				
				// The direction flips only after the limit is crossed, so the value can go one
				// step past 150 or below 10.
				if(forca >= 150) 
				{
					forcacontrol = 0;
				}
				
				if(forca <= 10) 
				{
					forcacontrol = 1;	
				}
				
				// Maps the bar to fill: 143 × 0.007 ≈ 1, and higher values are at or above full.
				NGUItraco.fillAmount = forca * 0.007f;
				
				varTempoChute += taxaTempoChute;
				
				tempoChute.fillAmount = varTempoChute;
				
				// When the timer fills, the kick fires with whatever the bar shows.
				if(varTempoChute >= 1)
				{
					Chute();
					varTempoChute = 0;
				}
				
				// The marker is lit next to the side now kicking.
				if(meuJogador == 1) {
					NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
					NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;	
				}else {
					NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
					NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
				}
				
				
				//Se o jogador chutou e a bola parou, ele volta todo o estado do jogo (barra, bola, o tempoChute)
				if(rigidbody.IsSleeping() && acabou != 1)
				{
					if(controle == 1)
					{
						controle = 0;
						controleBola = 0;
						travado = 0; // The kick has settled: input unlocks, as in Jogo.
						
						
						// When the clock has run out, a tie starts golden goal (the banner shows
						// only the first time). Any other score ends the match.
						if(t <= 0) {
							if(golsP1 == golsP2){
								if(goldenGoal == 0){
									audioFora.Play();
									iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 1.5f, "oncomplete","TiraGolden", "easeType", "easeOutBack", "oncompletetarget", this.gameObject));
								}
								goldenGoal = 1;
							}else{
								travado = 1;
								
								audioAcabou.Play();
								
								iniciado = 0;
								acabou = 1;
								StartCoroutine("Fim");
								
							}
							t = 0;
						}
						
						// The turn passes only if the match is still on and input was unlocked
						// above. varTempoChute resets so the next side gets a full timer.
						if(acabou != 1 && travado != 1) {
							if(jogador == 1) {
								jogador = 2;
								camScriptVS.jogador = 2;
								varTempoChute = 0;
							}
							else {
								jogador = 1;
								camScriptVS.jogador = 1;
								varTempoChute = 0;
							}
							camScriptVS.vira = 1;
						}
						
						// Each turn gets a new fire effect attached to the ball.
						if(fogoCopia != null)
						Destroy(fogoCopia);
						
						resetaFogo();

					}
					
					// While the ball rests, both keepers drift back to x = 0. At a 0.02 s step
					// they close 8% of the gap each step.
					goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0, goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * 4);
					goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0, goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * 4);
					
				}else{
					
					// Ball is moving: input stays locked and the clock runs down, never below 0.
					varTempoChute = 0;
					
					travado = 1;
					t -= Time.deltaTime;
					
					if(t <= 0)
						t = 0;
						
					NGUItempoJogo.text = ConvertTimeToString();
					
					// A keeper follows the ball only while the keeper is inside ±2.015 and the
					// ball is deep in that keeper's end. The target is clamped to ±2.01, just
					// inside the bound, so the keeper never leaves the band it is checked against.
					if(goleiroP1.transform.position.x <= 2.015f)
					if(goleiroP1.transform.position.x >= -2.015f)
					//Faz o primeiro goleiro seguir a bola
					if(transform.position.z < -14.3f)
						goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -2.01f, 2.01f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
					
					
					if(goleiroP2.transform.position.x <= 2.015f)
					if(goleiroP2.transform.position.x >= -2.015f)
					//Faz o segundo goleiro seguir a bola
					if(transform.position.z > 14.3f)
						goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -2.01f, 2.01f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
				}
				 }
				
			}else{
				
				//Mensagem de que o adversario nao esta jogando no momento
				
				if(iniciado == 1) {
				
					if(meuJogador == 1) {
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;	
					}else {
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
					}
					
				// While the opponent's ball rests, the kick button's collider is turned back on,
				// so it works when the turn comes back here.
				if(rigidbody.IsSleeping() && acabou != 1)
				{
					goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0, goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * 4);
					goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0, goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * 4);
					
					NGUIchute.collider.enabled = true;
					
					if(t <= 0) {
						t = 0;
					}
							
				}else{
					t -= Time.deltaTime;
					
					if(t <= 0)
						t = 0;
						
					NGUItempoJogo.text = ConvertTimeToString();
					
					if(goleiroP1.transform.position.x <= 2.015f)
					if(goleiroP1.transform.position.x >= -2.015f)
					//Faz o primeiro goleiro seguir a bola
					if(transform.position.z < -14.3f)
						goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -2.01f, 2.01f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
					
					
					if(goleiroP2.transform.position.x <= 2.015f)
					if(goleiroP2.transform.position.x >= -2.015f)
					//Faz o segundo goleiro seguir a bola
					if(transform.position.z > 14.3f)
						goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -2.01f, 2.01f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
				}
				}
				
			}
		} // Final do IF skirmish
	}
	
	void OnTriggerEnter(Collider theCollision) {
		
		if(OpcoesDeJogo.Instance.CPU == false){
		
			if(iniciado == 1 && acabou != 1)
			{
				// The ball in Gol2 scores for side 1, and the ball in Gol1 scores for side 2.
				if(theCollision.collider == Gol2)
				{
					StartCoroutine("GolEfeito");
					golsP1 ++;
		
					camScriptVS.ligado = 0;
					// golFunc starts while iniciado is still 1, so its guard passes. iniciado is
					// cleared only after it has started.
					StartCoroutine(golFunc());
					iniciado = 0;
					travado = 1;
					
					
				}
				
				if(theCollision.collider == Gol1)
				{
					StartCoroutine("GolEfeito");
					golsP2 ++;
					
					camScriptVS.ligado = 0;
					StartCoroutine(golFunc());
					iniciado = 0;
					travado = 1;
					
				}
			}
			
			if(iniciado == 1 && acabou != 1)
			{
				if(theCollision.collider == Fora)
				{
					// The restart spot is the touchline on the ball's side and its exit depth held
					// within ±17. For example, an exit at (-12.4, 19) restarts at (-11, 17), and x
					// = 0 goes to the -11 side.
					saiuX = transform.position.x;
					saiuZ = transform.position.z;
					
					
					if(saiuX > 0)
					{
						saiuX = 11;
					}else {
						saiuX = -11;
					}
					
					if(saiuZ > 17)
					{
						saiuZ = 17;
					}
					
					if(saiuZ < -17)
					{
						saiuZ = -17;
					}
					
					NGUIfora.enabled = true;
					iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 1, "easeType", "easeOutBack"));
					iniciado = 0;
					
					camScriptVS.ligado = 0;
					
					travado = 1;
					
					StartCoroutine(foraFunc());
					
				}
				
				// The stand is handled as out of play only while play runs. This keeps it from
				// firing again after Fora has already handled the ball.
				if(theCollision.tag == "Torcida" && iniciado == 1)
				{
					saiuX = transform.position.x;
					saiuZ = transform.position.z;
					
					
					if(saiuX > 0)
					{
						saiuX = 11;
					}else {
						saiuX = -11;
					}
					
					if(saiuZ > 17)
					{
						saiuZ = 17;
					}
					
					if(saiuZ < -17)
					{
						saiuZ = -17;
					}
					
					NGUIfora.enabled = true;
					iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 1, "easeType", "easeOutBack"));
					iniciado = 0;
					
					camScriptVS.ligado = 0;
					
					travado = 1;
					
					
					StartCoroutine(foraFunc());
				}
			}
			
		} // Final Skirmish
	}
	
	void OnCollisionEnter(Collision collision)
	{	
		// A ball hitting either net plays the scene's "Take 001" animation.
		if(collision.gameObject == GameObject.Find("rede001"))
		{
			GameObject.Find("Cena").animation.Play("Take 001");
		}
		
		if(collision.gameObject == GameObject.Find("rede002"))
		{	
			GameObject.Find("Cena").animation.Play("Take 001");
		}
		
		
		// The post sound plays only if neither the goal sound nor the post sound is already
		// playing.
		if(collision.gameObject == Trave1 && !audioGol.isPlaying && !audioTrave.isPlaying)
		{
			trail.enabled = false; //o retangulo preto paralisado!
			
			audioTrave.Play();
			
			// Bump volume follows the speed along the pitch. A relative z speed of 25 gives 0.5.
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
			
		}
		
		if(collision.gameObject == Trave2 && !audioGol.isPlaying && !audioTrave.isPlaying)
		{
			trail.enabled = false; //o retangulo preto paralisado!
			
			audioTrave.Play();
			
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
		if(collision.gameObject == PinosP1)
		{
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
		if(collision.gameObject == PinosP2)
		{
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
		if(collision.gameObject == goleiroP1)
		{
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
		if(collision.gameObject == goleiroP2)
		{
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
		if(collision.gameObject == laterais)
		{
			audioBate.volume =  Mathf.Abs(collision.relativeVelocity.z)/50;
			
			audioBate.Play();
		}
		
	}
	
	IEnumerator GolEfeito()
	{

		// Slow motion stretches the scaled 0.5 s wait below to about 0.91 real seconds.
		Time.timeScale = 0.55f; 

		if(audioTrave.isPlaying)
			audioTrave.Stop();

		audioGol.volume = 0.8f;

		audioGol.Play();

		// camScriptVS.gol stays 1 from the start of the effect until the end of this coroutine.
		camScriptVS.gol = 1;

		// iTween calls animateFieldOfView on this object with values easing from 65 to 35 over 0.2
		// s. The second tween eases them back to 65.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 65,
			"to",   35,
			"time", 0.2f,
			"onupdate", "animateFieldOfView",
			"easeType", "easeOutBack"
		));

		yield return new WaitForSeconds(.5f);

		Time.timeScale = 1;
		
		NGUIgoal.enabled = true;
		
		audioGolExplosao.Play();
		
		estrela1.Gira();
		estrela2.Gira();
		estrela3.Gira();
		estrela4.Gira();
		estrela5.Gira();
		estrela6.Gira();

		iTween.ShakePosition(cam.gameObject, iTween.Hash("x", 5f, "y", 5f, "time", 0.5f));

		iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 1, "easeType", "easeOutBack"));
		// golFunc has already been started from OnTriggerEnter; play is stopped by now, so this
		// second one does nothing.
		StartCoroutine(golFunc());
		particulas1.Emit();

		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 35,
			"to",   65,
			"time", 0.2f,
			"onupdate", "animateFieldOfView",
			"easeType", "easeOutBack"
		));
		    
		camScriptVS.gol = 0;
	}
	
	/// <summary>
	/// After 3 s the ball goes back to the centre spot. Velocities are cleared both before and
	/// after the move, so no momentum is carried to the new position. Play and input then unlock.
	/// It does nothing if play was already stopped when it started.
	/// </summary>
	IEnumerator golFunc()
	{
		if(iniciado != 1)
			yield break;
		
		if(audioTrave.isPlaying)
			audioTrave.Stop();
		
		yield return new WaitForSeconds(3f);
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = new Vector3(0f, 0.38f, 0);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		iniciado = 1;
		travado = 0;
		iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		trail.enabled = false;
		

		// Replaces the fire effect from the scoring shot with a fresh one for the next kick.
		Destroy(fogoCopia);
		resetaFogo();
		
		particulas1.emit = false;
		
		camScriptVS.ligado = 1;
	}
	IEnumerator foraFunc()
	{
		// Plays the out-of-play sound straight away. The ball is put back 2 s later, at the spot
		// recorded by OnTriggerEnter.
		audioFora.Play();
		
		yield return new WaitForSeconds(2f);
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		if(jogador == 1) {
			transform.position = new Vector3(saiuX, 0.38f, saiuZ);
		}else {
			transform.position = new Vector3(saiuX, 0.38f, saiuZ);
		}
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		// Play and input unlock again. The same side keeps the turn, because jogador is left
		// unchanged.
		iniciado = 1;
		travado = 0;
		iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		trail.enabled = false;
		
		Destroy(fogoCopia);
		resetaFogo();
		
		camScriptVS.ligado = 1;
		
		
		NGUIfora.enabled = false;
	}
	
	
	public void DoInput(int forcaChute)
	{
		
		// A nonzero argument replaces the bar value. Chute passes 0, so the bar's current forca is
		// used.
		if(forcaChute != 0)
			forca = forcaChute;
		
		controleBola = 1;
		
		audioChute.Play();
		
		travado = 1;
		
		float randForca = 0; 
		
		// Four power bands. Above a skill-based threshold the kick is a fire shot; for example,
		// skill2 = 4 gives ceil(146) = 146. Above 130 the trail shows, above 90 is a plain kick,
		// and the rest is a soft kick.
		if(forca > (int)Mathf.Ceil(148 - OpcoesDeJogo.Instance.skill2*0.5f))
		{
			fogoCopia.GetComponent<ParticleSystem>().Play();
			
			randForca = Random.Range(forca2, forca3);
			
			audioTiro.Play();
			
			// The horizontal impulse is forca × 1.15 along the camera's forward direction, and the
			// lift is forca / randForca. For example, forca 140 with randForca 5 gives a lift of
			// 28.
			rigidbody.AddForce(new Vector3(cam.transform.forward.x * (forca*1.15f), ((forca))/randForca, cam.transform.forward.z * (forca*1.15f)), ForceMode.Impulse);
			
			// Only the two strongest bands add spin about z. The weaker bands spin only about x.
			rigidbody.AddTorque(new Vector3(cam.transform.forward.x * (forca*5.15f), 0, cam.transform.forward.z * (forca*9.15f)));
		}
		else if(forca > 130) {
			
			trail.enabled = true;
			
			randForca = Random.Range(forca1, forca4);
			
			rigidbody.AddForce(new Vector3(cam.transform.forward.x * (forca*1.15f), ((forca))/randForca, cam.transform.forward.z * (forca*1.15f)), ForceMode.Impulse);
			
			rigidbody.AddTorque(new Vector3(cam.transform.forward.x * (forca*5.15f), 0, cam.transform.forward.z * (forca*9.15f)));
		}
		else if(forca > 90) {
			
			trail.enabled = false;
			
			randForca = Random.Range(forca2, forca5);
			
			rigidbody.AddForce(new Vector3(cam.transform.forward.x * (forca*1.15f), ((forca))/randForca, cam.transform.forward.z * (forca*1.15f)), ForceMode.Impulse);
			
			rigidbody.AddTorque(new Vector3(cam.transform.forward.x * (forca*3.15f), 0, 0));
		}else {
			
			trail.enabled = false;
			
			randForca = Random.Range(forca2, forca3);
			
			rigidbody.AddForce(new Vector3(cam.transform.forward.x * (forca*1.15f), ((forca))/randForca, cam.transform.forward.z * (forca*1.15f)), ForceMode.Impulse);
			
			rigidbody.AddTorque(new Vector3(cam.transform.forward.x * (forca*2.15f), 0, 0));
		}
		
		
		
		
		// Hides the kick controls. TiraFade and MostraGUI are the calls that show them again.
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		
		NGUIchute.enabled = false;
		
		camScriptVS.travaMovimento = 0;
		
		// Vira sets controle after 0.5 s, and FixedUpdate waits for that before it checks whether
		// the ball has settled.
		StartCoroutine("Vira");

	}
	
	
	IEnumerator Vira()
	{
		yield return new WaitForSeconds(0.5f);
		
		controle = 1;

	}
	
	/// <summary>
	/// Named as iTween's oncomplete callback, so it runs after the golden-goal banner has finished
	/// growing.
	/// </summary>
	IEnumerator TiraGolden()
	{
		yield return new WaitForSeconds(0.5f);
		
		iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));

	}
	
	
	public void AdicionaFogo(string forcaOP)
	{
		// Plays the opponent's shot effects from its power text, with the same bands as DoInput
		// but using the opponent's skillOP2. int.Parse throws on text that is not numeric.
		if(int.Parse(forcaOP) > (int)Mathf.Ceil(148 - OpcoesDeJogo.Instance.skillOP2*0.5f))
		{
			fogoCopia.GetComponent<ParticleSystem>().Play();
			
			audioTiro.Play();
		}
		else if(int.Parse(forcaOP) > 130) {
			
			trail.enabled = true;
		}
		
	}
	
	//TRANSFORMA O TEMPO RESTANTE PRA EXIBIR NUM LABEL
	private string ConvertTimeToString()
	{
		// For example, t = 75.6 gives 1 minute and 15 seconds, shown as "01:15".
		int fullMinutes = Mathf.FloorToInt((t % 3600) / 60);
		int seconds = Mathf.FloorToInt(t) % 60;
		
		return fullMinutes.ToString("00") + ":" + seconds.ToString("00");
	}
	
	
	void resetaFogo() {
		// The new effect is parented to the ball at its centre, so it moves with the ball until it
		// is destroyed.
		fogoCopia = Instantiate(fogo) as GameObject;
		
		fogoCopia.transform.parent = this.gameObject.transform;
		
		fogoCopia.transform.localPosition = Vector3.zero;
	}
	
	
	IEnumerator Fim()
	{//Pausa ate que a pila de chute estacione e trava seu reset automatico
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		// Darkens the screen to 0.3 over 1 s, then calls TiraFadeGanhou on this object.
		iTween.CameraFadeTo(iTween.Hash("amount",0.3f,"time",1, "oncomplete","TiraFadeGanhou", "oncompletetarget", this.gameObject));
		
		acabou = 1;
		travado = 1;
		iniciado = 0; 
		camScriptVS.ligado = 0;
		forca = 0;
		
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale",new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
		
		
		yield return new WaitForSeconds(0.6f);
		
		//
		//Modo MULTIPLAYER
		if(meuJogador == 1){
			
			if(golsP1 > golsP2){
				
				audioGol.volume = 0.4f;

				audioGol.Play();
				
				NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
				NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
				NGUIPlacarWin.text = golsP1 + " X " + golsP2;
				
				promptWin.transform.localPosition = new Vector3(0,296,1);
				
				promptWin.transform.localScale = Vector3.zero;
			
				iTween.ScaleTo(promptWin, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.7f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarraMenor.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.6f, "easeType", "easeOutBack"));
				
				fogosartificio.Play();
				audioFogos.Play();
				
			}else if(golsP1 < golsP2){
				NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
				NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
				NGUIPlacarLose.text = golsP1 + " X " + golsP2;
				
				promptLose.transform.localPosition = new Vector3(0,296,1);
							
				promptLose.transform.localScale = Vector3.zero;
				
				iTween.ScaleTo(promptLose, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.7f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarraMenor.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.6f, "easeType", "easeOutBack"));
			}
		} else
		{
			
			// Side 2 wins when golsP2 is higher. The flags are swapped so slot 1 still shows side
			// 1's team.
			if(golsP1 < golsP2){
				
				audioGol.volume = 0.4f;

				audioGol.Play();
				
				NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
				NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
				NGUIPlacarWin.text = golsP1 + " X " + golsP2;
				
				promptWin.transform.localPosition = new Vector3(0,296,1);
				
				promptWin.transform.localScale = Vector3.zero;
			
				iTween.ScaleTo(promptWin, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.7f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarraMenor.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.6f, "easeType", "easeOutBack"));
				
				fogosartificio.Play();
				audioFogos.Play();
				
			}else if(golsP1 > golsP2){
				
				NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
				NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
				NGUIPlacarLose.text = golsP1 + " X " + golsP2;
				
				promptLose.transform.localPosition = new Vector3(0,296,1);
							
				promptLose.transform.localScale = Vector3.zero;
				
				iTween.ScaleTo(promptLose, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.7f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarra.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(animaBarraMenor.gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.6f, "easeType", "easeOutBack"));
			}
			
			
			
		}
	}
}
