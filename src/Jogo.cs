/*
 * Runs one match against the computer: the ball's physics drive turns, goals, restarts, the match
 * clock and the end screens, and together they keep the scoreboard HUD, the goalkeepers and saved
 * stats in step. Awake and Start load team textures, apply skill values and hide the HUD. A camera
 * fade then calls TiraFadeCPU, which shows it. Each frame, Update charges the power bar while the
 * ball rests, and passes the turn when the ball stops after a kick. DoInput applies the kick
 * impulse, for the player through Chute or the shot clock, and for the CPU through JogadaCPU.
 * OnTriggerEnter detects goals and outs and starts GolEfeito/golFunc or foraFunc, which pause play
 * with iniciado = 0 and later restore it; Fim shows the result once time is up and the scores
 * differ.
 */
using UnityEngine;
using System.Collections;
using Prime31;

/// <summary>
/// Sits on the ball: rigidbody, renderer and transform here all mean the ball. The int fields
/// iniciado, travado, controle, acabou, jogador and travaCPU act as flags shared by Update, the
/// triggers and the coroutines, so changing who sets one means checking every reader.
/// </summary>
public class Jogo : MonoBehaviour {
	/// <summary>
	/// Kick power. While the ball rests it ping-pongs between about 10 and 150, and a CPU kick
	/// overwrites it with the chosen strength.
	/// </summary>
	public int forca = 10;
	/// <summary>
	/// 1 while the power bar is rising and 0 while it is falling; Update flips it at the 150 and 10
	/// limits.
	/// </summary>
	public int forcacontrol = 1;
	public Transform cam;
	public CamMove camScript;
	private OpcoesDeJogo opcoes;
	[Header ("CONTROLES E PLACAR  _____")]
	public UISprite NGUItraco;
	public UISprite NGUIbarra;
	public UIButton NGUIchute;
	public UISprite tempoChute;
	public GameObject tempoChuteOP;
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
	public GameObject NomesGC;
	public GameObject minhasMoedas;
	[Header ("AVISOS _________________")]
	public UISprite NGUIgoal;
	public UILabel NGUIfora;
	public UILabel NGUIgoldenGoal;
	public int qualTutorial = 1;
	[Header ("TELA WIN CPU ___________")]
	public GameObject promptWin;
	public UISprite NGUIflagWin1;
	public UISprite NGUIflagWin2;
	public UILabel NGUIPlacarWin;
	public UILabel NGUIPrize;
	[Header ("TELA LOSE CPU __________")]
	public UISprite NGUIflagLose1;
	public UISprite NGUIflagLose2;
	public UILabel NGUIPlacarLose;
	public GameObject promptLose;
	[Header ("TELA CAMPEAO ___________")]
	public GameObject promptCampeao;
	public UILabel NGUIPrizeCampeao;
	[Header ("PARTICULAS _____________")]
	public ParticleEmitter particulas1;
	public ParticleEmitter particulasBola;
	[Header ("TUTORIAL _______________")]
	public GameObject promptTutorial;
	public UILabel textoTutorial;
	public GameObject maoTutorial;
	[Header ("OUTROS _________________")]
	public int iniciado = 1;
	/// <summary>
	/// 1 blocks Chute; it is set while the ball moves or play is paused, and cleared again on the
	/// first frame the ball rests.
	/// </summary>
	public int travado;
	/// <summary>
	/// Set to 1 on every frame the ball moves or play is paused, so the first resting frame
	/// afterwards can run the once-per-rest hand-over in Update and then clear it.
	/// </summary>
	public int controle;
	public int acabou;
	/// <summary>
	/// Set once time runs out with the scores level. From then on the clock shows "GG", and the
	/// next rest with different scores ends the match.
	/// </summary>
	public int goldenGoal;
	/// <summary>
	/// 1 when the player scores while jogador is 2; each kick clears it in DoInput, and JogadaCPU
	/// reads it.
	/// </summary>
	public int golContra;
	public Collider Gol1;
	public Collider Gol2;
	public Collider Fora;
	public GameObject Trave1;
	public GameObject Trave2;
	public GameObject PinosP1;
	public GameObject PinosP2;
	public GameObject laterais;
	/// <summary>
	/// 0 lets JogadaCPU kick. Player goals and every kick clear it; CPU goals and Fim set it.
	/// </summary>
	public int travaCPU = 1;
	public int golsP1;
	public int golsP2;
	/// <summary>
	/// Stays 0 until the first kick, so the rest before kickoff does not switch turns.
	/// </summary>
	private int jogoiniciou;
	private int iniciaAnimacoes;
	/// <summary>
	/// Shot-clock fill from 0 to 1. When the player lets it reach 1, Update kicks automatically
	/// with the current power.
	/// </summary>
	private float varTempoChute;
	/// <summary>
	/// Added once per frame rather than per second: at 0.0012 the clock fills in 834 frames.
	/// </summary>
	private float taxaTempoChute = 0.0012f;
	public TrailRenderer trail;
	public GameObject fogo;
	public GameObject fogoCopia;
	public ParticleSystem fogosartificio;
	public ParticleSystem fogosartificioCampeao;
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
	/// Whose turn it is: 1 is the player, 2 is the CPU.
	/// </summary>
	public int jogador = 1;
	/// <summary>
	/// Only set in multiplayer, from whether this device is the server.
	/// </summary>
	public int meuJogador = 1;
	/// <summary>
	/// Where the ball goes back in after an out, computed in OnTriggerEnter and used by foraFunc.
	/// </summary>
	private float saiuX;
	private float saiuZ;
	public Material pinos1;
	public Material pinos2;
	public Material pinos1goleiro;
	public Material pinos2goleiro;
	public GameObject goleiroP1;
	public GameObject goleiroP2;
	private float posicaoX;
	/// <summary>
	/// Lerp speed of the player's goalkeeper; Start raises it from skill3.
	/// </summary>
	private float rapidezGoleiro = 3.0f;
	/// <summary>
	/// Lerp speed of the CPU's goalkeeper; Start raises it by tournament round.
	/// </summary>
	private float rapidezGoleiroPC = 3.0f;
	/// <summary>
	/// 0 lets JogadaCPU kick and 1 blocks it. The CPU's own kick sets it, and player kicks and
	/// golFunc clear it, so the CPU kicks only once per turn.
	/// </summary>
	private int controleChutePC = 1;
	/// <summary>
	/// 0 from a kick until the next turn switch. While it is 0 the goalkeepers track the ball, and
	/// the next rest switches turns.
	/// </summary>
	private int controleBola;
	/// <summary>
	/// How fast the power bar fills. Update multiplies it by deltaTime and 2.2.
	/// </summary>
	public int taxaForca = 110;
	/// <summary>
	/// Match time left in seconds; ConvertTimeToString formats it for the HUD.
	/// </summary>
	public float t = 60.0f; //toda variavel que nao tem nome do codigo que referencia ela(em outro codigo), ela deve começar com uma letra minuscula e prosseguir com as capitalizacoes das palavras. Ex.: velocidade padrao velocidadePadrao
	public GiraEstrelas estrela1;
	public GiraEstrelas estrela2;
	public GiraEstrelas estrela3;
	public GiraEstrelas estrela4;
	public GiraEstrelas estrela5;
	public GiraEstrelas estrela6;
	/// <summary>
	/// forca1 to forca5 bound the random divisor of the player's vertical kick impulse, so a larger
	/// divisor gives a lower shot. Start shifts them by skill2.
	/// </summary>
	float forca1 = 3.2f;
	float forca2 = 4.7f;
	float forca3 = 6.3f;
	float forca4 = 8.2f;
	float forca5 = 10.0f;
		
	/// <summary>
	/// In multiplayer this component disables itself and clears opcoes.CPU, so every CPU-only path
	/// in this class does nothing. In CPU mode it loads both teams' flags, names and pin textures,
	/// and the ball skin.
	/// </summary>
	void Awake () {
		opcoes = GameObject.Find("Opcoes").GetComponent<OpcoesDeJogo>();
		if(opcoes.MULTIPLAYER){
			enabled = false;
			opcoes.CPU = false;
			if(opcoes.SERVER == false){
				meuJogador = 2;
			}
			else{
				meuJogador = 1;
			}
		}
		if(opcoes.CPU){
			Loading.Instance.AbreLoading(1);
			
			NGUIflag2.spriteName = "TIME-"+opcoes.TIMECPU;
			NGUINomeCPU.text = opcoes.TIMECPU;
			// Team textures are Resources named after the team, and the goalkeeper material uses
			// the same name with "-B" added.
			pinos2.SetTexture("_MainTex", Resources.Load(opcoes.TIMECPU, typeof(Texture)) as Texture);
			pinos2goleiro.SetTexture("_MainTex", Resources.Load(opcoes.TIMECPU + "-B", typeof(Texture)) as Texture);
						
			NGUIflag1.spriteName = "TIME-"+opcoes.TIMEP1;
			pinos1.SetTexture("_MainTex", Resources.Load(opcoes.TIMEP1, typeof(Texture)) as Texture);
			pinos1goleiro.SetTexture("_MainTex", Resources.Load(opcoes.TIMEP1 + "-B", typeof(Texture)) as Texture);
			NGUINomeP1.text = opcoes.TIMEP1;
			
			NGUIgoal.enabled = false;
			NGUIfora.enabled = false;
			// For Portuguese or Spanish the goal banner switches to the "GOL" sprite at a
			// different size.
			if(PlayerPrefs.GetString("lingua") == "Pt" || PlayerPrefs.GetString("lingua") == "Es"){
				NGUIgoal.SetDimensions(744,286);
				NGUIgoal.spriteName = "GOL";
			}
			tempoChuteOP.transform.localScale = Vector3.zero;
			Gol1.renderer.enabled = false;
			Gol2.renderer.enabled = false;
			
			iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0.4f, "time", 3));
			
			// The ball skin index is the saved "bolaEmUso" value from ES2, appended to "bola".
			renderer.material.SetTexture("_MainTex", Resources.Load("bola" + ES2.Load<int>("minisoccer.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);
			// Creates the first fire effect now, because DoInput reads fogoCopia on power shots.
			resetaFogo();
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
	
	// Use this for initialization
	void Start () {
		// Shrinks every HUD element to zero scale and starts a 2-second fade-in whose completion
		// calls TiraFadeCPU, which scales the HUD back up. It then turns skill and round values
		// into gameplay rates.
		if(opcoes.CPU){
			AtualizaMoedas.Instance.comSom = false;
			AtualizaMoedas.Instance.Atualiza();
			AtualizaMoedas.Instance.comSom = true;
			animaBarra.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
			animaBarraMenor.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
			// Adds a full-screen fade layer at a very large depth so it draws over the HUD.
			iTween.CameraFadeAdd();
            iTween.CameraFadeDepth(999999);
			iTween.CameraFadeFrom(iTween.Hash("amount", 1, "time", 2, "oncomplete", "TiraFadeCPU", "oncompletetarget", gameObject));
			NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
			NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
			
			minhasMoedas.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NomesGC.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUIbloqueio.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUIchute.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUIbarra.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUItraco.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUIplacarFundo.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			NGUIpause.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			
			maoTutorial.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			// A saved "tutorial" value of 1 means the tutorial still has to run, so the blocker is
			// dimmed. Otherwise qualTutorial is set to 0, which turns off the tutorial checks in
			// Update and Chute.
			if(P31Prefs.getInt("tutorial") == 1){
				NGUIbloqueio.GetComponent<UISprite>().alpha = 0.3f;
			}
			else{
				qualTutorial = 0;
			}
			// Worked example: skill1 = 5 gives taxaForca = 110, skill3 = 5 gives keeper speed 4.2,
			// and skill4 = 6 gives a shot-clock rate of 0.001 (1000 frames to fill).
			taxaForca = 125 - OpcoesDeJogo.Instance.skill1*3;
			rapidezGoleiro = 3.0f + OpcoesDeJogo.Instance.skill3*0.24f;
			taxaTempoChute = 0.0015f - OpcoesDeJogo.Instance.skill4/12000.0f;
			forca1 = 3.2f + OpcoesDeJogo.Instance.skill2/8.0f;
			forca2 = 4.7f + OpcoesDeJogo.Instance.skill2/10;
			forca3 = 6.3f - OpcoesDeJogo.Instance.skill2/20;
			forca4 = 8.2f - OpcoesDeJogo.Instance.skill2/14;
			// The CPU goalkeeper gets faster in later rounds: 3.0 by default, 3.3 for rounds 4–6,
			// 3.7 for rounds 7–8 and 4.0 in round 9.
			if(P31Prefs.getInt("Round") > 3 && P31Prefs.getInt("Round") <= 6){
				rapidezGoleiroPC = 3.3f;
			}
			if(P31Prefs.getInt("Round") > 6 && P31Prefs.getInt("Round") <= 8){
				rapidezGoleiroPC = 3.7f;
			}
			if(P31Prefs.getInt("Round") == 9){
				rapidezGoleiroPC = 4.0f;
			}
		}
	}
	
	/// <summary>
	/// Fade-in completion callback. It sets iniciaAnimacoes so Update starts drawing turn markers.
	/// Then it reveals the kick controls, or the tutorial prompt while the tutorial is pending, and
	/// closes the loading screen.
	/// </summary>
	void TiraFadeCPU () {
		if(opcoes.CPU){
			iniciaAnimacoes = 1;
			if(P31Prefs.getInt("tutorial") != 1){
				iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
			}
			else{
				textoTutorial.text = Localization.Get("Tutorial3");
				NGUIbloqueio.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				promptTutorial.transform.localScale = Vector3.zero;
				promptTutorial.transform.localPosition = Vector3.zero;
				GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial3");
				iTween.ScaleTo(promptTutorial, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
			}
			iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
			Loading.Instance.FechaLoading();
		}
	}
	
	/// <summary>
	/// Player kick button, also called by the shot clock. It kicks only when the ball is unlocked,
	/// the match is running and it is the player's turn. It then disables the button's collider and
	/// calls DoInput(0), so the charged forca is used.
	/// </summary>
	public void Chute () {
		if(opcoes.CPU){
			if(travado == 0){
				if(acabou != 1){
					if(iniciado == 1){
						if(jogador == 1){
							NGUIchute.gameObject.collider.enabled = false;
							DoInput(0);
							if(qualTutorial == 2){
								iTween.ScaleTo(maoTutorial, iTween.Hash("scale", new Vector3 (0.0f,0.0f,0.0f), "time", 0.2f));
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the tutorial for good by saving "tutorial" = 2, so later matches skip it. It also sets
	/// qualTutorial to 2, so the hand hint hides on the next kick, and reveals the kick controls.
	/// </summary>
	public void TerminaTutorial () {
		qualTutorial = 2;
		P31Prefs.setInt("tutorial", 2);
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
	}
	
	// Update is called once per frame
	void Update () {
		if(opcoes.CPU){
			NGUIplacar.text = golsP1.ToString()+"  "+golsP2.ToString();
			if (rigidbody.IsSleeping() && acabou != 1 && iniciado == 1){ //Se a bola estiver parada (não se move) ela comeca a carregar a barra de forca para chutar
				if(forcacontrol == 1){
					// Worked example: at deltaTime 0.016 and taxaForca 110, each frame adds
					// RoundToInt(3.872) = 4, so going from 10 to 150 takes about 35 frames. The
					// value can overshoot 150 or drop below 10 by one step before the direction
					// flips.
					forca = forca + Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				} else {
					forca = forca - Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				}
				
				if(forca >= 150){
					forcacontrol = 0;
				}
				if(forca <= 10){
					forcacontrol = 1;
				}
				if (opcoes.CPU) {
					// The player's HUD shows only after the fade-in has finished
					// (iniciaAnimacoes). A CPU turn takes the else branch, which shrinks it away
					// and resets the shot clock.
					if(jogador == 1 && iniciaAnimacoes == 1){
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
						if(P31Prefs.getInt("tutorial") != 1){
							iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
							iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
							iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
						}
						// While the first tutorial step is showing, the power bar and the shot
						// clock are frozen.
						if(qualTutorial != 1){
							// Maps power to bar fill: 150 gives 1.05 and 10 gives 0.07.
							NGUItraco.fillAmount = forca*0.007f;
							varTempoChute = varTempoChute + taxaTempoChute;
							tempoChute.fillAmount = varTempoChute;
							if(varTempoChute >= 1){
								// The shot clock ran out, so the player kicks with whatever power
								// the bar shows. Chute repeats its own guards first.
								Chute();
								varTempoChute = 0;
							}
						}
					} else {
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
						varTempoChute = 0;
						iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
						iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
						iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
					}
				}
				// Runs once on the first resting frame after movement or a pause. The turn
				// switches only if a kick happened since the last switch, which is what
				// controleBola tracks. After a goal, OnTriggerEnter has left jogador on the
				// scorer, so this toggle hands the restart to the side that conceded.
				if (controle == 1) {
					forca = 10;
					if(jogoiniciou == 1 && controleBola == 0) {
						if (jogador == 1) {
							jogador = 2;
							varTempoChute = 0;
						} else {
							jogador = 1;
							varTempoChute = 0;
						}			
						camScript.jogador = jogador;
						camScript.vira = 1;
						controleBola = 1;
						// Each turn gets a new fire effect object, because the old one may already
						// have played.
						if(fogoCopia != null){
							Destroy(fogoCopia);
						}
						resetaFogo();
					}
					travado = 0;
					controle = 0;
					
					//Aqui eu verifico se acabou o período e se tenho que fazer Golden Goal ou acabar a partida
					if (t <= 0.0f && rigidbody.IsSleeping()) {
						if (golsP1 == golsP2) {
							if(goldenGoal == 0){
								audioFora.Play();
								iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));
							}
							goldenGoal = 1;
						} else {
							travado = 1;
							audioAcabou.Play();
							iniciado = 0;
							acabou = 1;
							// Only reached with different scores, so Fim never sees a draw.
							StartCoroutine("Fim");
						}
					}
					
					//Deixa a jogada da CPU travada por uns segundos e depois ela bate
					if (jogador == 2 && travado == 0 && travaCPU == 0) {
						StartCoroutine(JogadaCPU());
					}
				}
				//Goleiros da parte de CIMA aqui
				goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position,new Vector3(0.0f,goleiroP1.transform.position.y,goleiroP1.transform.position.z), Time.deltaTime*4.0f);
				goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position,new Vector3(0.0f,goleiroP2.transform.position.y,goleiroP2.transform.position.z), Time.deltaTime*4.0f);
					
			} else{ //Se a bola estiver em movimento ou o jogo nao tiver iniciado, foi comemorar gol ou esta voltando de fora
				varTempoChute = 0;
				travado = 1;
				controle = 1;
					
				if (iniciado == 1){
					// Time passes only here, so the match clock stops while the ball rests waiting
					// for a kick.
					t = t - Time.deltaTime;
					if (t <= 0.0f) {
						if (rigidbody.IsSleeping()) {
							if (golsP1 == golsP2) {
								if(goldenGoal == 0){
									audioFora.Play();
									iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));
								}
								goldenGoal = 1;
							} else {
								travado = 1;
								audioAcabou.Play();
								iniciado = 0;
								acabou = 1;
								StartCoroutine("Fim");
							}
						}
						// Clamps the clock at zero so the display stops at 00:00 instead of going
						// negative.
						t = 0.0f;
					}
				}
				if(goldenGoal == 1){
					NGUItempoJogo.text = "GG";
				}
				else{
					NGUItempoJogo.text = ConvertTimeToString();
				}
				// The goalkeepers follow the ball only during the shot. Once the turn switches,
				// controleBola becomes 1 and they stop.
				if(controleBola == 0){
					//Aqui for do Goleiro de baixo
					if(goleiroP1.transform.position.x <= 2.015f){
						if(goleiroP1.transform.position.x >= -2.015f){
							if(transform.position.z < -14.3f){
								goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position,new Vector3(Mathf.Clamp(transform.position.x,-2.01f, 2.01f),goleiroP1.transform.position.y,goleiroP1.transform.position.z), Time.deltaTime*rapidezGoleiro);
							}
						}
					}
								
					//Aqui for do Goleiro de cima
					if(goleiroP2.transform.position.x <= 2.015f){
						if(goleiroP2.transform.position.x >= -2.015f){
							// Same tracking for the upper goalkeeper, for a ball past z = 14.3, at
							// the CPU's round-based speed.
							if(transform.position.z > 14.3f){
								goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position,new Vector3(Mathf.Clamp(transform.position.x,-2.01f, 2.01f),goleiroP2.transform.position.y,goleiroP2.transform.position.z), Time.deltaTime*rapidezGoleiroPC);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the golden-goal banner up for another half second after it has scaled in, then shrinks
	/// it.
	/// </summary>
	IEnumerator TiraGolden () {
		yield return new WaitForSeconds (0.5f);
		iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
	}
	
	/// <summary>
	/// Handles goals and outs, but only during live play. A goal sets iniciado to 0, so the out
	/// checks below are skipped in the same call.
	/// </summary>
	void OnTriggerEnter (Collider theCollision) {
		if (opcoes.CPU) {
			
			// Every trigger the ball enters becomes the camera script's cubo, whether or not it is
			// a goal.
			camScript.cubo = theCollision.gameObject;
			
			if(iniciado == 1 && acabou != 1){
				// Gol2 is the CPU's goal, so a ball in it scores for the player whichever side
				// kicked. If the CPU kicked, golContra records it.
				if (theCollision.collider == Gol2) {
					StartCoroutine("GolEfeito");
					golsP1 ++;
					if(jogador == 2){
						golContra = 1;
					}
						
					jogador = 1;
					camScript.ligado = 0;
					iniciado = 0;
					travado = 1;
					// Clearing travaCPU lets the CPU take the restart after the player has scored.
					travaCPU = 0;
					P31Prefs.setInt("golsFavor", P31Prefs.getInt("golsFavor")+1);
					// Achievement for the first goal ever, from the persistent golsFavor count.
					// Each achievement is also marked locally, so it unlocks and is counted only
					// once, even while signed out.
					if(!P31Prefs.hasKey("pinn02") && P31Prefs.getInt("golsFavor") == 1){
						if (PlayGameServices.isSignedIn()) {
							PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN02", true);
						}
						P31Prefs.setInt("pinn02", 1);
						P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
					}
					// The exact-count checks (4 and then 6 goals in one match) fire on the goal
					// that reaches the count.
					if(!P31Prefs.hasKey("pinn03") && golsP1 == 4){
						if (PlayGameServices.isSignedIn()) {
							PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN03", true);
						}
						P31Prefs.setInt("pinn03", 1);
						P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
					}
					if(!P31Prefs.hasKey("pinn04") && golsP1 == 6){
						if (PlayGameServices.isSignedIn()) {
							PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN04", true);
						}
						P31Prefs.setInt("pinn04", 1);
						P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
					}
				}
				// A ball in Gol1 scores for the CPU. The player restarts, so travaCPU blocks the
				// CPU.
				if (theCollision.collider == Gol1) {
					StartCoroutine("GolEfeito");
					golsP2 ++;
						
					jogador = 2;
					camScript.ligado = 0;
					iniciado = 0;
					travado = 1;
					travaCPU = 1;
					P31Prefs.setInt("golsContra", P31Prefs.getInt("golsContra")+1);
				}
			}
			if(iniciado == 1 && acabou != 1){
				if (theCollision.collider == Fora) {
					saiuX = transform.position.x;
					saiuZ = transform.position.z;
					// The restart point snaps to the side line the ball crossed (x = ±11), with z
					// clamped to ±17. For example, leaving at (-3.2, 20) puts the ball back at
					// (-11, 17).
					if(saiuX > 0){
						saiuX = 11.0f;
					}
					else{
						saiuX = -11.0f;
					}
					if(saiuZ > 17.0f){
						saiuZ = 17.0f;
					}
					if(saiuZ < -17.0f){
						saiuZ = -17.0f;
					}
					NGUIfora.enabled = true;
					iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 1, "easeType", "easeOutBack"));
					iniciado = 0;
					camScript.ligado = 0;
					travado = 1;
					StartCoroutine(foraFunc());
				}
				// Touching the crowd only counts while play runs, so a ball already stopped for a
				// goal or a restart (by Fora above too) is ignored.
				if(theCollision.tag == "Torcida" && iniciado == 1) {
					saiuX = transform.position.x;
					saiuZ = transform.position.z;
					if(saiuX > 0){
						saiuX = 11.0f;
					}
					else{
						saiuX = -11.0f;
					}
					if(saiuZ > 17.0f){
						saiuZ = 17.0f;
					}
					if(saiuZ < -17.0f){
						saiuZ = -17.0f;
					}
					NGUIfora.enabled = true;
					iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 1, "easeType", "easeOutBack"));
					iniciado = 0;
					camScript.ligado = 0;
					travado = 1;
					StartCoroutine(foraFunc());
				}
			}
		}
	}
	
	/// <summary>
	/// Goal celebration. Time runs at 0.55 speed for a scaled half second (about 0.9 s real time)
	/// while the camera zooms in from 65 to 35. Then normal speed, banner, stars, shake and
	/// particles, and the zoom back to 65. golFunc does the actual restart.
	/// </summary>
	IEnumerator GolEfeito () {
		Time.timeScale = 0.55f;
		if(audioTrave.isPlaying){
			audioTrave.Stop();
		}
		audioGol.volume = 0.8f;
		audioGol.Play();
		camScript.gol = 1;
		iTween.ValueTo(gameObject, iTween.Hash("from", 65, "to", 35, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1.0f;
		NGUIgoal.enabled = true;
		audioGolExplosao.Play();
		estrela1.Gira();
		estrela2.Gira();
		estrela3.Gira();
		estrela4.Gira();
		estrela5.Gira();
		estrela6.Gira();
		iTween.ShakePosition(cam.gameObject, iTween.Hash("x", 5.0f,"y", 5.0f,"time", 0.5f));
		iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 1, "easeType", "easeOutBack"));
		StartCoroutine(golFunc());
		particulas1.Emit();
		iTween.ValueTo(gameObject, iTween.Hash("from", 35, "to", 65, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));
		camScript.gol = 0;
	}
	
	/// <summary>
	/// After 3 seconds, puts the ball back on the centre spot, restores live play and hides the
	/// goal banner. Clearing controleChutePC lets the CPU kick if the restart is its turn.
	/// </summary>
	IEnumerator golFunc () {
		if(audioTrave.isPlaying){
			audioTrave.Stop();
		}
		yield return new WaitForSeconds (3.0f);
		// Velocity is zeroed before and after the teleport, so no motion carries over into the new
		// position.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.position = new Vector3(0.0f,0.38f,0.0f);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		iniciado = 1;
		travado = 0;
		camScript.cubo = GameObject.Find("CubeSaida");
		iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		trail.enabled = false;
		Destroy(fogoCopia);
		particulas1.emit = false;
		controleChutePC = 0;
		camScript.ligado = 1;
	}
	
	/// <summary>
	/// Tween update callback that applies each interpolated field-of-view value to the camera.
	/// </summary>
	void animateFieldOfView( float newFieldOfView ) {
        cam.camera.fieldOfView = newFieldOfView;
    }
	
	/// <summary>
	/// Sound and animation for ball contacts in CPU mode. Net hits play the scene's "Take 001"
	/// clip. Post hits play only when neither the goal sound nor the post sound is already playing.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if (opcoes.CPU) {
			if (collision.gameObject == GameObject.Find("rede001")) {
				GameObject.Find("Cena").animation.Play("Take 001");
			}
			if (collision.gameObject == GameObject.Find("rede002")) {
				GameObject.Find("Cena").animation.Play("Take 001");
			}
			if (collision.gameObject == Trave1 && !audioGol.isPlaying && !audioTrave.isPlaying) {
				trail.enabled = false;
				audioTrave.Play();
				// Impact volume comes from the z speed of the hit: 25 gives 0.5, and anything past
				// 50 hits the AudioSource's maximum of 1.
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == Trave2 && !audioGol.isPlaying && !audioTrave.isPlaying) {
				trail.enabled = false;
				audioTrave.Play();
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == PinosP1) {
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == PinosP2) {
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == goleiroP1) {
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == goleiroP2) {
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
			if (collision.gameObject == laterais) {
				audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
				audioBate.Play();
			}
		}
	}
	
	/// <summary>
	/// After an out, waits 2 seconds with the out sound, then puts the ball at the saiuX/saiuZ
	/// point, still and unlocked. The turn is left as it is.
	/// </summary>
	IEnumerator foraFunc () {
		audioFora.Play();
		yield return new WaitForSeconds(2.0f);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		if (jogador == 1) {
			transform.position = new Vector3(saiuX,0.38f,saiuZ);
		} else {
			transform.position = new Vector3(saiuX,0.38f,saiuZ);
		}
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		iniciado = 1;
		travado = 0;
		iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		trail.enabled = false;
		Destroy(fogoCopia);
		camScript.ligado = 1;
	}

	/// <summary>
	/// Applies a kick. forcaChute 0 means the player, using the charged forca; any other value is
	/// the CPU's chosen strength. Horizontal impulse is forca*1.15 along the camera's forward x/z,
	/// so aim always follows the camera. Vertical impulse is forca divided by a random number, so a
	/// larger divisor gives a lower ball.
	/// </summary>
	public void DoInput (int forcaChute) {
		if(forcaChute != 0){
			forca = forcaChute;
		}
		// Every kick clears golContra and controleBola, so the next rest switches turns and the
		// goalkeepers track this shot.
		golContra = 0;
		controleBola = 0;
		audioChute.Play();
		jogoiniciou = 1;
		travado = 1;
		float randForca = 0;
		if(forcaChute == 0){ //Eh jogador
			// Top tier for the player: the fire effect and shot sound. The threshold drops with
			// skill2; for example, skill2 = 4 gives Ceil(146) = 146. At forca 150 and divisor 5
			// this gives 172.5 forward impulse scaled by the camera direction, and 30 upward.
			if (forca > Mathf.Ceil(148-OpcoesDeJogo.Instance.skill2*0.5f)) {
				fogoCopia.GetComponent<ParticleSystem>().Play();
				randForca = Random.Range(forca2,forca3);
				audioTiro.Play();
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
	        	rigidbody.AddTorque(cam.transform.forward.x * (forca*8.15f), 0.0f, cam.transform.forward.z * (forca*9.15f));
			}
			else if (forca > 130) {
				trail.enabled = true;
				randForca = Random.Range(forca1,forca4);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*8.15f), 0.0f, cam.transform.forward.z * (forca*9.15f));
			}
			else if (forca > 90) {
				trail.enabled = false;
				randForca = Random.Range(forca2,forca5);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*4.15f), 0.0f, 0.0f);
			}
			else {
				trail.enabled = false;
				randForca = Random.Range(forca2,forca3);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*2.15f), 0.0f, 0.0f);
			}
			controleChutePC = 0;
		}
		else { //Eh da CPU
			// The CPU uses the same tier boundaries, except the top one is a fixed 148, with fixed
			// divisor ranges instead of skill-based ones.
			forca = forcaChute;
			if (forca > 148) {
				fogoCopia.GetComponent<ParticleSystem>().Play();
				randForca = Random.Range(5.3f,6.8f);
				audioTiro.Play();
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
	        	rigidbody.AddTorque(cam.transform.forward.x * (forca*5.15f), 0.0f, cam.transform.forward.z * (forca*9.15f));
			}
			else if (forca > 130) {
				trail.enabled = true;
				randForca = Random.Range(3.2f,8.7f);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*5.15f), 0.0f, cam.transform.forward.z * (forca*9.15f));
			}
			else if (forca > 90) {
				trail.enabled = false;
				randForca = Random.Range(5.5f,9.5f);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*3.15f), 0.0f, 0.0f);
			}
			else {
				trail.enabled = false;
				randForca = Random.Range(7.0f,10f);
				rigidbody.AddForce(cam.transform.forward.x * (forca*1.15f), forca / randForca , cam.transform.forward.z * (forca*1.15f), ForceMode.Impulse);
				rigidbody.AddTorque(cam.transform.forward.x * (forca*2.15f), 0.0f, 0.0f);
			}
		}
		// Any kick clears travaCPU, so JogadaCPU can run again on the CPU's next turn.
		travaCPU = 0;
	}

	//Rotina De jogada automatica da CPU com TEMPO e FORÇA RANDOMICA
	IEnumerator JogadaCPU () {
		if(travaCPU == 0 && acabou != 1){
			float tempoCPU = Random.Range(2.0f,2.4f);
			yield return new WaitForSeconds(tempoCPU);
			int forcaCPU = 0;
			// After a goal by the player on a CPU kick (golContra 1), travaCPU is cleared again
			// instead of set, so the lock is not left in place.
			if (golContra != 1) { //Trava de seguranca para nao fazer os algoritmos abaixo quando sofrer um gol e o jogo parar por algum motivo
				travaCPU = 1; //Tanto faz o valor aqui, ele reseta no DoInput
			} else {
				travaCPU = 0;
			}
			if (transform.position.z > 15.5f) {
				forcaCPU = Random.Range(138,150); //Esta em cima deles para irem pro gol rapidao
			}
			if (transform.position.z <= 15.5f) {
				if (transform.position.z > 10f) {
					forcaCPU = Random.Range(125,150); //Tem como ele errar o chute dali porem tem um pouco de chance de ir a gol forte
				}
			}
			if (transform.position.z <= 10f) {
				if (transform.position.z > 5f) {
					forcaCPU = Random.Range(110,140); //Chute forte
				}
			}
			if (transform.position.z <= 5f) {
				if (transform.position.z > 0f) {
					forcaCPU = Random.Range(110,135); //Chutao
				}
			}
			if (transform.position.z <= 0f) {
				if (transform.position.z > -5f) {
					forcaCPU = Random.Range(95,125); //Chutao tb
				}
			}
			if (transform.position.z <= -5f) {
				if (transform.position.z > -10f) {
					forcaCPU = Random.Range(80,110); //Chutinho fraquinho
				}
			}
			if (transform.position.z <= -10f) {
				if (transform.position.z > -18f) {
					forcaCPU = Random.Range(70,100); //Chute Fraco
				}
			}
			forca = forcaCPU;
			if(controleChutePC == 0){
				DoInput(forcaCPU);
				controleChutePC = 1;
			}
		}
	}
	
	/// <summary>
	/// Worked example: t = 75.6 gives minutes = Floor(75.6 / 60) = 1 and seconds = Floor(75.6) % 60
	/// = 15, so the clock reads "01:15".
	/// </summary>
	string ConvertTimeToString () {
		int minutes = Mathf.FloorToInt(t % 3600 / 60.0f);
		int seconds = Mathf.FloorToInt(t) % 60;
		return minutes.ToString("00") + ":" + seconds.ToString("00");
	}
	
	//Rotina De FIM DE TEMPO (Partida acabou)
	IEnumerator Fim () {
		iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(999999);
		iTween.CameraFadeTo(iTween.Hash("amount", 0.3f, "time", 1, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
		travaCPU = 1;
		acabou = 1;
		travado = 1;
		iniciado = 0;
		camScript.ligado = 0;
		forca = 0;
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0.0f,0.0f,0.0f), "time", 0.5f, "easeType", "easeInBack"));
		yield return new WaitForSeconds(0.6f);
		if (golsP1 > golsP2) {
			P31Prefs.setInt("partidasGanhas", P31Prefs.getInt("partidasGanhas")+1);
			// The win-count achievements use the combined single-player and multiplayer wins, and
			// they unlock on hitting exactly 200, 800 or 1500.
			if(!P31Prefs.hasKey("pinn10") && P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP") == 200){
				if (PlayGameServices.isSignedIn()) {
					PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN10", true);
				}
				P31Prefs.setInt("pinn10", 1);
				P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
			}
			if(!P31Prefs.hasKey("pinn11") && P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP") == 800){
				if (PlayGameServices.isSignedIn()) {
					PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN11", true);
				}
				P31Prefs.setInt("pinn11", 1);
				P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
			}
			if(!P31Prefs.hasKey("pinn12") && P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP") == 1500){
				if (PlayGameServices.isSignedIn()) {
					PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN12", true);
				}
				P31Prefs.setInt("pinn12", 1);
				P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
			}
			// Achievement for winning without conceding.
			if(!P31Prefs.hasKey("pinn05") && golsP2 == 0){
				if (PlayGameServices.isSignedIn()) {
					PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN05", true);
				}
				P31Prefs.setInt("pinn05", 1);
				P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
			}
			// Rounds below 9 advance the saved round and show the win screen with the cup's prize
			// label. Round 9 is the final, which goes to the champion screen instead.
			if (opcoes.round < 9) {
				audioGol.volume = 0.4f;
				audioGol.Play();
				opcoes.round += 1;
				P31Prefs.setInt("Round", opcoes.round);
				NGUIflagWin1.spriteName = "TIME-" + opcoes.TIMEP1; 
				NGUIflagWin2.spriteName = "TIME-" + opcoes.TIMECPU; 
				NGUIPlacarWin.text = golsP1 + " X " + golsP2;
				promptWin.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
				promptWin.transform.localScale = Vector3.zero;
				iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.7f, "easeType", "easeOutBack", "islocal", true));
				animaBarra.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
				iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
				iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.3f, "easeType", "easeOutBack"));
				switch(opcoes.qualCopa){
					case "BRASIL":
						NGUIPrize.text = "+30";
						break;
					case "EUROPA":
						NGUIPrize.text = "+50";
						break;
					case "MUNDO":
						NGUIPrize.text = "+70";
						break;
				}
				fogosartificio.Play();
				audioFogos.Play();
			}
			else{ //se eh a final da copa
				GameObject.Find("TimeP1CCPU").GetComponent<UISprite>().spriteName = "TIME-" + opcoes.TIMEP1;
				GameObject.Find("TacaCCPU").GetComponent<UISprite>().spriteName = "COPA" + opcoes.qualCopa;
				iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.3f, "easeType", "easeOutBack"));
				promptCampeao.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
				promptCampeao.transform.localScale = Vector3.zero;
				iTween.ScaleTo(promptCampeao, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.7f, "easeType", "easeOutBack", "islocal", true));
				animaBarra.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
				iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
				switch(opcoes.qualCopa){
					case "BRASIL":
						NGUIPrizeCampeao.text = "+100";
						if(!P31Prefs.hasKey("pinn06")){
							if (PlayGameServices.isSignedIn()) {
								PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN06", true);
							}
							P31Prefs.setInt("pinn06", 1);
							P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
						}
						break;
					case "EUROPA":
						NGUIPrizeCampeao.text = "+300";
						if(!P31Prefs.hasKey("pinn07")){
							if (PlayGameServices.isSignedIn()) {
								PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN07", true);
							}
							P31Prefs.setInt("pinn07", 1);
							P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
						}
						break;
					case "MUNDO":
						NGUIPrizeCampeao.text = "+500";
						if(!P31Prefs.hasKey("pinn08")){
							if (PlayGameServices.isSignedIn()) {
								PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN08", true);
							}
							P31Prefs.setInt("pinn08", 1);
							P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements")+1);
						}
						break;
				}
				fogosartificioCampeao.Play();
				audioFogos.Play();
				audioGol.volume = 1f;
				audioGol.Play();
				// Winning the BRASIL cup marks CopaEuropa, and winning EUROPA marks CopaMundo.
				// Each is marked only when the saved "Copa" value is below 2 or 3 respectively.
				if(opcoes.qualCopa == "BRASIL" && P31Prefs.getInt("Copa") < 2){
					P31Prefs.setInt("CopaEuropa", 1);
				}
				if(opcoes.qualCopa == "EUROPA" && P31Prefs.getInt("Copa") < 3){
					P31Prefs.setInt("CopaMundo", 1);
				}
			}
		}
		else{
			P31Prefs.setInt("partidasPerdidas", P31Prefs.getInt("partidasPerdidas")+1);
			NGUIflagLose1.spriteName = "TIME-" + opcoes.TIMEP1; 
			NGUIflagLose2.spriteName = "TIME-" + opcoes.TIMECPU; 
			NGUIPlacarLose.text = golsP1 + " X " + golsP2;
			promptLose.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
			promptLose.transform.localScale = Vector3.zero;
			iTween.ScaleTo(promptLose, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.7f, "easeType", "easeOutBack", "islocal", true));
			animaBarra.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
			iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0f,1.0f,1.0f), "time", 0.3f, "easeType", "easeOutBack"));
		}
		yield return new WaitForSeconds(0.7f);
	}

	/// <summary>
	/// Makes a new fire effect as a child of the ball at its local origin, so it follows the ball.
	/// DoInput plays it on power shots, and turn changes, restarts and outs destroy it.
	/// </summary>
	void resetaFogo() {
		fogoCopia = Instantiate(fogo) as GameObject;
		fogoCopia.transform.parent = this.gameObject.transform;
		fogoCopia.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Quitting while behind counts as a loss (unless the lose screen already counted it) and
	/// clears the current cup.
	/// </summary>
	void OnApplicationQuit(){
		if(golsP1 < golsP2){
			if(acabou != 1){
				P31Prefs.setInt("partidasPerdidas", P31Prefs.getInt("partidasPerdidas")+1);
			}
			P31Prefs.setString("CopaAtual", "NENHUMA");
		}
	}
}
