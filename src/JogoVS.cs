using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

/// <summary>
/// Online versus-mode controller for the ball object: drives the local player's power bar and kick
/// timer, moves both goalkeepers, detects goals and outs, relays state to the other phone through
/// realtime messages, and runs the end-of-match and disconnect screens. It only acts when the match
/// is not against the CPU.
/// </summary>
public class JogoVS : MonoBehaviour 
{
    public Transform cam; //Transform da cam
    public CamMoveVS camScriptVS; //Script que controla o movimento da cam
    [Header("CONTROLES E PLACAR  _____")]
    public UISprite NGUItraco; //Marcador da força do chute
    public UISprite NGUIbarra; //Barra de encher do marcador de força
    public UIButton NGUIchute; //Botão de controle do chute    
    public UISprite tempoChute; //Tempo para executar o chute
    public UISprite barraTempoChuteOP; //Tempo para o chute do oponente
    public GameObject tempoChuteOP; //Texto da barra de tempo do chute do oponente
    public GameObject textoChuteOP; //Imagem da barra de tempo do chute do oponente
    public UILabel NGUIplacar; //Placar Gols
    public UISprite NGUIflag1; //Bandeira do Placar Gols
    public UISprite NGUIflag2; //Bandeira do Placar Gols
    public GameObject NGUIplacarFundo; //Animação Placar / Barra inferior
    public GameObject NGUIplacarTimeP1Marcacao; //Símbolo sobre o placar do P1
    public GameObject NGUIplacarTimeCPUMarcacao; //Símbolo sobre o placar do CPU
    public GameObject NGUIpause; //Botão de pause
    public UILabel NGUItempoJogo; //Exibe o tempo que falta para acabar a partida 
    public UILabel NGUINomeP1; //Nome do GC P1
    public UILabel NGUINomeCPU; //Nome do GC CPU
    public GameObject animaBarra; //Barra de animação que aparece ao finalizar a partida
    public GameObject animaBarraMenor; //Barra de animação que aparece dentro da anterior sincronizado com alguns elementos
    public GameObject NGUIbloqueio; //Elemento no Start que esconde algumas coisas da tela para a reaparecer uma a uma na fase do go
    public UILabel NGUINomeGCP1; //Nome do GC P1 na Intro VS
    public UILabel NGUINomeGCP2; //Nome do GC P2 na Intro VS
    public UILabel NGUINomeGCP1Win; //Nome do GC P1 vitória
    public UILabel NGUINomeGCP2Win; //Nome do GC P2 vitória
    public UILabel NGUINomeGCP1Lose; //Nome do GC P1 derrota
    public UILabel NGUINomeGCP2Lose; //Nome do GC P2 derrota
    public GameObject minhasMoedas; //Aparece as moedas do jogador quando o jogo termina
     
    [Header("AVISOS _________________")]    
    public UISprite NGUIgoal; //Aviso de GOL
    public UILabel NGUIfora; //Aviso de FORA
    public UILabel NGUIgoldenGoal; //Aviso de GOLDEN GOAL
    
    [Header("TIRA PRIZES VS _________")]    
    public GameObject PrizeWinVS; //Plano que faz a placa de prêmio tela Win
    public GameObject PrizeValorWinVS; //Exibe o valor do prêmio
    public GameObject PrizeLoseVS; //Plano que faz a placa de prêmio tela Lose
     
    [Header("TELA WIN VS ____________")]    
    public GameObject promptWin; //Prompt para exibição da tela pos-jogo VENCEDOR
    public UISprite NGUIflagWin1; //Bandeira do GC P1
    public UISprite NGUIflagWin2; //Bandeira do GC P2
    public UILabel NGUIPlacarWin; //Placar Final
    public UILabel NGUIpointsWin; //Pontos Conquistados
    public GameObject NGUIHasLeft; //Quando o juagdor sair no meio da partida o oponente ganha essa mensagem
    public GameObject NGUIShareMP; //Botão de compartilhar
     
    [Header("TELA LOSE VS ___________")]    
    public UISprite NGUIflagLose1; //Bandeira do GC P1
    public UISprite NGUIflagLose2; //Bandeira do GC P2
    public UILabel NGUIPlacarLose; //Placar Final
    public GameObject promptLose; //Prompt para exibição da tela pos-jogo PERDEDOR
    public UILabel NGUIpointsLose; //Pontos Perdidos  

    [Header("TELA CAMPEAO ___________")]
    public GameObject promptCampeao; //Prompt para exibição da tela pos-jogo CAMPEÃO
     
    [Header("PARTICULAS _____________")]
    public ParticleEmitter particulas1; //Partículas que surgem no campo quando o GOL é realizado
    public ParticleEmitter particulasBola; //Partículas que ficam sobre a bola. Não estão ativas no VS para evitar lag
     
    [Header("TUTORIAL _______________")]
    public GameObject maoTutorial; //A não que mostra na tela como chutar
     
    [Header("OUTROS _________________")]
    public int iniciado = 0; //Sinaliza se a bola está parada
    public int travado = 0; //Sinaliza se a bola rolou sem ser inserido força pelo usuario
    public int controle = 0; //Sinlaiza se BOLA(RB).IsSleeping()
    public int acabou = 0; //Se a partida acabou. 
    public int goldenGoal = 0; //Aviso de Golden
    public Collider Gol1; //Gol norte
    public Collider Gol2; //Gol sul
    public Collider Fora; //Colisor fora de jogo
    public GameObject Trave1; //Gol norte
    public GameObject Trave2; //Gol sul
    public GameObject PinosP1; //Pinos que envolvem o jogador 2 lado norte
    public GameObject PinosP2; //Pinos que envolvem o jogador 1 lado sul
    public GameObject laterais; //Peça que envolve as paredes de vidro             
    public int golsP1; //Gols do jogador 1 (Norte)
    public int golsP2; //Gols do jogador 2 (Sul)
    public float varTempoChute; //Define de quanto em quanto em o acrescimo na barra de força
    public float varTempoChuteOP; //Define a taxa de aceleração da barra de tempo do op    
    public TrailRenderer trail; //Efeito de Trill na bola quando o chute é mais forte
    public GameObject fogo; //Cauda de fogo
    public GameObject fogoCopia; //Copia da cauda de fogo 
    public ParticleSystem fogosartificio; //Fogos sartificio
    public ParticleSystem fogosartificioCampeao; //Fogos sartificio Campeão
    public AudioSource audioGol; //Som do Gol
    public AudioSource audioChute; //Som do Chute
    public AudioSource audioFora; //Som do Fora
    public AudioSource audioBate; //Som que a bola faz ao bater em algum lugar
    public AudioSource audioTrave; //Som que a bola faz ao bater na trave
    public AudioSource audioAcabou; //Som que acaba a partida
    public AudioSource audioTiro; //Som do tiro de canhão usado no chute!
    public AudioSource audioFogos; //Som do fogos de artificio tela de vencedor
    public AudioSource audioGolExplosao; //Som da explosão do gol
    private float saiuX; //Localiza aonde a bola saiu em X na hora do fora
    private float saiuZ; //Localiza aonde a bola saiu em Z na hora do fora
    public Material pinos1; //Textura do Pino do GOL superior
    public Material pinos2; //Textura do Pino do GOL inferior
    public Material pinos1goleiro; //Textura do Goleiro do GOL superior
    public Material pinos2goleiro; //Textura do Goleiro do GOL inferior                
    public GameObject goleiroP1; //Goleiro P1
    public GameObject goleiroP2; //Goleiro P2
    private float posicaoX; //Controla a posição do mouse na hora de controlar o goleiro
    public int controleBola; //Sinaliza se alguem chutou a bola
    public int meuControleInicio; //Controle que me diz se o outro Player esta pronto ou não;
    public int controleInicioAdversario; //Controle que me diz se o outro Player esta pronto ou não;    
    private int controleInicio; //Controle que sinaliza que o jogo pode começar
    public int golContra = 0; //Controla se o gol foi um gol contra
    public GiraEstrelas estrela1; //Gira estrela
    public GiraEstrelas estrela2; //Gira estrela
    public GiraEstrelas estrela3; //Gira estrela
    public GiraEstrelas estrela4; //Gira estrela
    public GiraEstrelas estrela5; //Gira estrela
    public GiraEstrelas estrela6; //Gira estrela
         
    private int moedas = 0; //Guarda a quantidade de moedas atual
    private int pontos = 0; //Guarda a pontuação atual
    private int jaPerdeu = 0; //Controla se a pessoa já perdeu o jogo pq ela saiu no meio, deve diminuir pontos, apenas uma vez.
                                
    public int forca = 10; //Força do chute
    public int forcacontrol = 1; //Controla se a força é 1(cresce) ou 0(diminui)
    public int jogador = 1; //Controla oq jogador está jogando
    public int meuJogador = 1; //Sou o player 1 ou o 2
    public int taxaForca = 110; //Esse é o controle para o celular com touch
    public float t = 60f; //Tempo para acabar a partida
    private float taxaTempoChute = 0.0012f; //Taxa de velocidade que a barra se move    
    private float rapidezGoleiroP1 = 3f; //Velocidade do goleiro do jogador 1
    private float rapidezGoleiroP2 = 3f; //Velocidade do goleiro do jogador 2        
    private float forca1 = 3.2f; //Rebote! 
    private float forca2 = 4.7f; //Rebote!
    private float forca3 = 6.3f; //Rebote!
    private float forca4 = 8.2f; //Rebote!
    private float forca5 = 10f; //Rebote!
     
    /// <summary>
    /// Network events are subscribed while enabled and removed when disabled, so a disabled or
    /// destroyed object receives no messages.
    /// </summary>
    void OnEnable()
    {
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;
    }
	
	void OnDisable()
    {
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
    }
	
    /// <summary>
    /// Picks between this versus controller and the single-player one. The non-server side is
    /// player 2, so both phones agree which side each player owns.
    /// </summary>
    void Awake()
    {
        if(OpcoesDeJogo.Instance.MULTIPLAYER)
        {
            OpcoesDeJogo.Instance.CPU = false;
            cam.GetComponent<CamMove>().enabled = false ;
            GetComponent<Jogo>().enabled = false;
            cam.GetComponent<CamMoveVS>().enabled = true;
            this.enabled = true;
            
            if(!OpcoesDeJogo.Instance.SERVER)//criador da sala
            {
                //EU SOU O P2
                meuJogador = 2;            
                NGUINomeGCP2.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP1.text = OpcoesDeJogo.Instance.nomeGCOP;
            }
            else
            {
                NGUINomeGCP1.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2.text = OpcoesDeJogo.Instance.nomeGCOP;
                meuJogador = 1;
            }            
        }
        else
        {
            cam.GetComponent<CamMove>().enabled = true;
            GetComponent<Jogo>().enabled = true;
            cam.GetComponent<CamMoveVS>().enabled = false;
            this.enabled = false;
        }
        
        NGUIbloqueio.GetComponent<UISprite>().alpha = 1.0F;
        Loading.Instance.AbreLoading(1);

        if(meuJogador == 1)
        {
            // When both teams are the same, the second side uses the "-B" texture set so the pins
            // can be told apart.
            if(OpcoesDeJogo.Instance.TIMEP1 == OpcoesDeJogo.Instance.TIMECPU)
            {
                pinos1.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof (Texture)) as Texture);
                pinos2.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMECPU + "-B", typeof (Texture)) as Texture);
                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof (Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU+"-B", typeof (Texture)) as Texture);
            }
            else
            {
                pinos1.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof (Texture)) as Texture);
                pinos2.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof (Texture)) as Texture);
                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1+"-B", typeof (Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU+"-B", typeof (Texture)) as Texture);
            }
        
            NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
            NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
            NGUINomeP1.text = OpcoesDeJogo.Instance.TIMEP1;
            NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMECPU;
        }
        else
        { 
            if(OpcoesDeJogo.Instance.TIMEP1 == OpcoesDeJogo.Instance.TIMECPU)
            {
                pinos1.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof (Texture)) as Texture);
                pinos2.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMEP1 + "-B", typeof (Texture)) as Texture);
                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU , typeof (Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1+"-B", typeof (Texture)) as Texture);
            }
            else
            {
                pinos1.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof (Texture)) as Texture);
                pinos2.SetTexture("_MainTex",Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof (Texture)) as Texture);
                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU+"-B", typeof (Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1+"-B", typeof (Texture)) as Texture);
            }
        
            NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
            NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;   
            NGUINomeP1.text = OpcoesDeJogo.Instance.TIMECPU;
            NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMEP1;
        }            
        
        // The ball texture name is "bola" plus the saved ball index.
        GetComponent<Renderer>().material.SetTexture("_MainTex",Resources.Load("bola" + ES2.Load<int>("minisoccer.txt?tag=bolaEmUso"), typeof (Texture)) as Texture);
        NGUIgoal.enabled = false;
        NGUIfora.enabled = false;
        
        //Esconde paredes de vidro                                                                
        Gol1.GetComponent<Renderer>().enabled = false;
        Gol2.GetComponent<Renderer>().enabled = false;
        
        // Portuguese and Spanish use the "GOL" sprite, which needs its own dimensions.
        if(PlayerPrefs.GetString("lingua") == "Pt" || PlayerPrefs.GetString("lingua") == "Es")
        {
            NGUIgoal.SetDimensions(744,286);
            NGUIgoal.spriteName = "GOL";
        }
        
        iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0.4f, "time", 3)); 
                
        // Frees unused assets from the previous scene before the match starts.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    /// <summary>
    /// Applies the skill bonuses. Higher skill1 slows the power bar (skill1 5 gives taxaForca 80),
    /// higher skill3 makes a keeper slower, and higher skill4 stretches the kick timer.
    /// </summary>
    void Start() 
    {
        if(!OpcoesDeJogo.Instance.CPU)
        {
			P31Prefs.setInt("Ads", (P31Prefs.getInt("Ads") + 1));//Aumenta o contador de partidas para o admob
            AtualizaMoedas.Instance.comSom = false;//Atualiza as moedas
            AtualizaMoedas.Instance.Atualiza();
            AtualizaMoedas.Instance.comSom = true;
            meuControleInicio = 1;

            //Esconde os prompts e coisas necessárias que aparecem de acordo com a situação
            minhasMoedas.transform.localScale = Vector3.zero;
            NGUIchute.transform.localScale = Vector3.zero;
            tempoChuteOP.transform.localScale = Vector3.zero;
            NGUIbarra.transform.localScale = Vector3.zero;
            NGUItraco.transform.localScale = Vector3.zero;
            NGUIplacarFundo.transform.localScale = Vector3.zero;
            NGUIpause.transform.localScale = Vector3.zero;
            NGUIHasLeft.transform.localScale = Vector3.zero;
            maoTutorial.transform.localScale = new Vector3(0,0,0);
            animaBarra.transform.localScale = new Vector3(0,1,1);
            animaBarraMenor.transform.localScale = new Vector3(0,1,1);
            animaBarra.transform.localPosition = new Vector3(0,296,0);
            resetaFogo();
           
            if(OpcoesDeJogo.Instance.CHALLENGE)
            {
                PrizeWinVS.transform.localScale = Vector3.zero;
                PrizeValorWinVS.transform.localScale = Vector3.zero;
                PrizeLoseVS.transform.localScale = Vector3.zero;
                NGUIpointsLose.transform.localScale = Vector3.zero;            
                NGUIpointsWin.transform.localScale = Vector3.zero;
            }
            NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
            NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;//Esconde barras marcadoras de time

            //Essas são as skills que você no build config que pegam do banco de dados e dão um bonus
            taxaForca = 90 - (OpcoesDeJogo.Instance.skill1 * 2);            
            if(!OpcoesDeJogo.Instance.SERVER)
            {
                // The keeper speeds are set by role: on the non-server side, player 1's keeper
                // belongs to the opponent, so it takes the opponent's skill.
                rapidezGoleiroP1 = 5.0f - (OpcoesDeJogo.Instance.skillOP3 * 0.5f);
                rapidezGoleiroP2 = 5.0f - (OpcoesDeJogo.Instance.skill3 * 0.5f);
            }
            else
            {
                rapidezGoleiroP1 = 5.0f - (OpcoesDeJogo.Instance.skill3 * 0.5f);
                rapidezGoleiroP2 = 5.0f - (OpcoesDeJogo.Instance.skillOP3 * 0.5f);
            }
            taxaTempoChute = 0.0012f - (OpcoesDeJogo.Instance.skill4/15000f);
            forca1 = 3.2f + (OpcoesDeJogo.Instance.skill2/8f);
            // skill2/10, /20 and /14 are integer divisions, so these change only in whole steps;
            // skill2 9 adds nothing to forca2.
            forca2 = 4.7f + (OpcoesDeJogo.Instance.skill2/10);
            forca3 = 6.3f - (OpcoesDeJogo.Instance.skill2/20);
            forca4 = 8.2f - (OpcoesDeJogo.Instance.skill2/14);         
        }
    }
    
    public void RecebeControleInicio(string data)
    {
        if(data == "OK")
        {
            controleInicioAdversario = 1;  
        }
    }
    
    /// <summary>
    /// Ends the match when asked; repeat calls after the end are ignored.
    /// </summary>
    public void Acabou(string data)
    {
        if(acabou != 1)
        {
            travado = 1;//Impede que mais forças sejam inseridas
            
            //Salva dados
            audioAcabou.Play();//Apita e para a partida
            iniciado = 0;//Impede inserções de força no jogador
            acabou = 1;
           
            StartCoroutine("Fim");    
        }
    }
    
    public void Golden(string data)
    {
        audioFora.Play();
        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));//Mostra golden goal
        goldenGoal = 1;//Sinaliza o golden goal                        
    }
    
    void TiraFade()
    {
        if(!OpcoesDeJogo.Instance.CPU)
        {
            iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));//Mostra barras Placar e inferior
            //Esconde plano branco
            NGUIbloqueio.transform.localScale = new Vector3(0,0,0);
        
            if(meuJogador == jogador)
            {     
                iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));                
                iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
                //Mostra tempo para executar chute
                iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
            }
            else
            {
                iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));        
            }
        
            Loading.Instance.FechaLoading();
            iniciado = 1;
            camScriptVS.ligado = 1; 
        }
    }
    
    /// <summary>
    /// The kick only runs on this player's turn; the button collider is turned off first so a
    /// second tap cannot kick twice.
    /// </summary>
    public void Chute()
    {
        if(meuJogador == jogador)
        {
            NGUIchute.collider.enabled = false;
            DoInput(0);            
        }    
    }
    
    /// <summary>
    /// Shows the power bar and kick button again unless the match is over.
    /// </summary>
    public void MostraGUI()
    {
        if(acabou != 1)
        {
            NGUIchute.enabled = true;
            iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
            iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
            iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
        }
    }
    
    /// <summary>
    /// Runs each physics step. The local player drives the power bar, kick timer, turn change and
    /// end of match only on their own turn; on the opponent's turn this phone only animates
    /// goalkeepers and the clock, while the rest arrives by message.
    /// </summary>
    void FixedUpdate() 
    {
        if(!OpcoesDeJogo.Instance.CPU)
        {
            NGUIplacar.text = golsP1.ToString() + "  " + golsP2.ToString();//Atualiza o placar visual
        
            //Verifica se o jogador local está pronto
            if(controleInicio == 0)
            {
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("RecebeControleInicio");
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendReliableRealtimeMessageToAll(data);
            }
        
            //Verifica se ambos estão prontos
            if(meuControleInicio == 1 && controleInicioAdversario == 1 && controleInicio == 0)
            {
                controleInicio = 1;
                iTween.FadeFrom(NGUIbloqueio.gameObject, iTween.Hash("alpha", 1, "time", 2, "oncomplete", "TiraFade", "oncompletetarget", gameObject));
            }
        
            if(meuJogador == jogador && controleInicio == 1)//Se o jogo for CPU ativo não deve passar dessa linha
            {                            
                //SEMPRE ATIVO COM CONTROLES ON
                if(iniciado == 1)
                {                
                    if(forcacontrol == 1)//Barra OP GC
                    {
                        // Power moves by round(deltaTime*2.2*taxaForca) per step. At a 0.02 s step
                        // with taxaForca 90 that is round(3.96) = 4 units, so a full sweep from 10
                        // to 150 takes about 35 steps.
                        forca += Mathf.RoundToInt((Time.deltaTime * 2.2f) * taxaForca);
                    }
                    else
                    {
                        forca -= Mathf.RoundToInt((Time.deltaTime * 2.2f) * taxaForca);
                    }
            
                    // The bar bounces between 10 and 150; it can overshoot by one step before
                    // reversing because the check runs after the change.
                    if(forca >= 150)
                    {
                        forcacontrol = 0;
                    }
            
                    if(forca <= 10)
                    {
                        forcacontrol = 1;
                    }
                    // fillAmount = forca*0.007, so 150 maps to 1.05 and fills the sprite
                    // completely; 10 maps to 0.07.
                    NGUItraco.fillAmount = (forca * 0.0070f);
                
                    //Analisa tempo de press do chute
                    varTempoChute += taxaTempoChute;
                    tempoChute.fillAmount = varTempoChute;
                
                    //Faz um chute sozinho quando o tempo acabar                
                    if(varTempoChute >= 1.0f) //Executa o chute neste caso
                    {
                        Chute();
                        varTempoChute = 0.0f;
                    }
                
                    //Desenha placar
                    if(meuJogador == 1)
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
                    }
                    else
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
                    }
                
                    //Se a bola estiver parada e o jogo ainda estiver rolando
                    if(GetComponent<Rigidbody>().IsSleeping() && acabou != 1)
                    {
                        //Acha que esse Controle só aplica quando é GC humano jogando                   
                        if(controle == 1)//XGOLS CPU
                        {                        
                            controle = 0;
                            controleBola = 0;//Sinaliza que ninguém chutou a bola ainda
                        
                            //Verifica se o jogo está em GoldenGoal
                            if(t <= 0)
                            {
                                if(golsP1 == golsP2)
                                {
                                    // The golden-goal notice and message are sent only the first
                                    // time; later stops in golden goal keep the flag set without
                                    // announcing again.
                                    if(goldenGoal == 0)//Se tiver empatado e não for gg
                                    {
                                        UnitySerializer serializer = new UnitySerializer();
                                        serializer.Serialize("Golden");
                                        byte[] data = serializer.ByteArray;
                                        GPGMultiplayer.sendReliableRealtimeMessageToAll(data);
                                        audioFora.Play();
                                        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));//Mostra golden goal
                                        tempoChuteOP.transform.localScale = Vector3.zero;
                                    }
                                    goldenGoal = 1;//VAI TODO MUNDO PRA GOLDEN                        
                                }
                                else
                                {
                                    //ACABOU
                                    travado = 1;//Impede que mais forças sejam inseridas
                                
                                    //Salva dados
                                    audioAcabou.Play();//Apita e para a partida
                                    iniciado = 0;//Impede inserções de força no jogador
                                    acabou = 1;
                                
                                    StartCoroutine("Fim");
                                
                                    // "Acabou" is sent here and again at the start of Fim, so the
                                    // opponent can receive it twice; its handler ignores it once
                                    // acabou is 1.
                                    UnitySerializer serializer = new UnitySerializer();
                                    serializer.Serialize("Acabou");
                                    byte[] data = serializer.ByteArray;
                                    GPGMultiplayer.sendReliableRealtimeMessageToAll(data);                                                       
                                }
                                t = 0.0f;//Zera tempo de jogo não vale mais :(
                            }
                        
                            //Muda o controle da câmera
                            if(acabou != 1)
                            {
                                // After a normal kick the turn alternates. After an own goal
                                // (golContra 1) the turn goes to player 1 here and is then
                                // overwritten below with meuJogador, so the player who scored the
                                // own goal kicks again.
                                if(jogador == 1 && golContra == 0)
                                {
                                    jogador = 2;
                                    camScriptVS.jogador = 2;
                                }
                                else
                                {
                                    jogador = 1;
                                    camScriptVS.jogador = 1;
                                }
                                varTempoChute = 0.0f;
                            
                                // A normal turn change tells the opponent to flip the camera and
                                // shows their timer bar after a 2.1 s delay, which lines up with
                                // the camera turning.
                                if(golContra == 0)
                                {
                                    UnitySerializer serializer = new UnitySerializer();
                                    serializer.Serialize("Vira");
                                    byte[] data = serializer.ByteArray;
                                    GPGMultiplayer.sendReliableRealtimeMessageToAll(data);
                                
                                    camScriptVS.vira = 1;
                                    iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.3f, "delay", 2.1f, "easeType", "easeOutBack"));        
                                }
                                else
                                {
                                    UnitySerializer serializer = new UnitySerializer();
                                    serializer.Serialize("GolContra");
                                    serializer.Serialize(meuJogador.ToString());
                                    byte[] data = serializer.ByteArray;
                                    GPGMultiplayer.sendReliableRealtimeMessageToAll(data);
                                
                                    // Own-goal path: this side keeps the ball, so the kick button
                                    // and power bar are shown again and the opponent's timer is
                                    // hidden.
                                    NGUIchute.collider.enabled = true;
                                    jogador = meuJogador;
                                    camScriptVS.jogador = meuJogador;
                                    camScriptVS.vira = 1;
                                    barraTempoChuteOP.enabled = false;
                                    tempoChuteOP.transform.localScale = Vector3.zero;
                                    textoChuteOP.transform.localScale = Vector3.zero;
                                    MostraGUI();
                                }                                                            
                                // Reset here so the next kick starts from a normal turn.
                                golContra = 0;//Remove o ativo de gol contra, ultimo gol nao valeu.
                            }
                            
                            // A new fire trail is made for every kick; the old copy is destroyed
                            // first so only one stays attached to the ball.
                            if(fogoCopia != null)
                            {
                                Destroy(fogoCopia);
                            }
                            resetaFogo();
                        
                            barraTempoChuteOP.enabled = true;
                            textoChuteOP.transform.localScale = new Vector3(1,1,1);
                        }
                    
                        //Retorna goleiro pos inicial
                        goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0,goleiroP1.transform.position.y,goleiroP1.transform.position.z), Time.deltaTime * 4);
                        goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0,goleiroP2.transform.position.y,goleiroP2.transform.position.z), Time.deltaTime * 4); 
                    }
                    else
                    {                    
                        // While the ball rolls the kick timer is held at 0 and travado is set, so
                        // no new kick can start during a roll.
                        varTempoChute = 0f;
                        travado = 1;
                        // The match clock only runs while the ball is moving; waiting to kick does
                        // not use up match time.
                        t -= Time.deltaTime; // Subtrai do tempo total * passado do último frame.
                                
                        //Revere os ponteiros para o zero de século
                        if(t <= 0)
                        {
                            t = 0;//Não deixa t ser negativo
                        }
                    
                        if(goldenGoal == 1)
                        {
                            NGUItempoJogo.text = "GG";
                        }
                        else
                        {
                            NGUItempoJogo.text = ConvertTimeToString();
                        }
                    
                        //Mexe no goleiro1            
                        if(goleiroP1.transform.position.x <= 2.015f)
                        {
                            if(goleiroP1.transform.position.x >= -2.015f)
                            {    
                                if(transform.position.z < -14.3f)//Se a bola está na área                             
                                {
                                    goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x,-2.01f,2.01f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
                                }
                            }
                        
                        }
                    
                        //Mexe no goleiro2            
                        if(goleiroP2.transform.position.x <= 2.015f)
                        {
                            if(goleiroP2.transform.position.x >= -2.015f)
                            {                    
                                if(transform.position.z > 14.3f)//Se a bola está na área                             
                                {    
                                    goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x,-2.01f,2.01f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
                                }    
                            }                    
                        }                    
                    }
                }
            
            }
            else//SEMPRE OFF COM CONTROLES OFF
            {
                if(iniciado == 1)
                {            
                    if(meuJogador == 1)
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
                    }
                    else
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
                    }
                    //Se a bola estiver parada e o jogo ainda estiver rolando
                    if(GetComponent<Rigidbody>().IsSleeping() && acabou != 1)
                    {
                        //Retorna goleiro pos inicial
                        goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0,goleiroP1.transform.position.y,goleiroP1.transform.position.z), Time.deltaTime * 4);
                        goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0,goleiroP2.transform.position.y,goleiroP2.transform.position.z), Time.deltaTime * 4);
                        // The kick button collider is turned back on while waiting, so it is
                        // already active when the turn passes here.
                        NGUIchute.collider.enabled = true;
                        
                        //Verifica se o jogo está em GoldenGoal
                        if(t <= 0)
                        {
                            t = 0;//Zera tempo de jogo não vale mais :(
                        }    
                    }
                    else
                    {
                        t -= Time.deltaTime; // Subtrai do tempo total * passado do último frame.
                                
                        //Revere os ponteiros para o zero de século
                        if(t <= 0)
                        {
                            t = 0;//Não deixa t ser negativo
                        }
                    
                        if(goldenGoal == 1)
                        {
                            NGUItempoJogo.text = "GG";
                        }
                        else
                        {
                            NGUItempoJogo.text = ConvertTimeToString();
                        }                    
                    
                        //Mexe no goleiro1            
                        if(goleiroP1.transform.position.x <= 2.015f)
                        {
                            if(goleiroP1.transform.position.x >= -2.015f)
                            {    
                                if(transform.position.z < -14.3f)//Se a bola está na área                             
                                {
                                    goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x,-2.01f,2.01f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
                                }
                            }
                        
                        }
                    
                        //Mexe no goleiro2            
                        if(goleiroP2.transform.position.x <= 2.015f)
                        {
                            if(goleiroP2.transform.position.x >= -2.015f)
                            {                    
                                if(transform.position.z > 14.3f)//Se a bola está na área                             
                                {    
                                    goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x,-2.01f,2.01f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
                                }    
                            }                    
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Goals and outs are only counted while play is live (iniciado 1) and the match is not over;
    /// iniciado is cleared at once so a second trigger in the same roll cannot score again.
    /// </summary>
    void OnTriggerEnter(Collider theCollision) //Se a bola entrar no gol.
    {
        if(!OpcoesDeJogo.Instance.CPU)
        {
            if(iniciado == 1 && acabou != 1)
            {
                // Gol2 is the south goal, so entering it scores for player 1 (north).
                if(theCollision.collider == Gol2)
                {
                    StartCoroutine("GolEfeito");
                
                    golsP1 += 1; //Aumenta o placar de gols do P1
                
                    // If player 2 was kicking when the ball went into Gol2, the goal is an own
                    // goal; the flag passes the next kick back to player 2.
                    if(jogador == 2)//Se for gol contra, segundo chute do P2, o gol deve ser conatabilizado para o outro simbolo.
                    {
                        golContra = 1;    
                    }
                
                    //Incrementa gols na conta dos google achievements
                    if(meuJogador == 1)
                    {                    
                        // golsFavor is a lifetime counter across matches, so the one-goal
                        // achievement fires on the very first goal ever. The 4 and 6 goal
                        // achievements use the goals in this match.
                        P31Prefs.setInt("golsFavor", (P31Prefs.getInt("golsFavor") + 1));//Aumentou gols
                        //Achivments
                        if(!P31Prefs.hasKey("pinn02") && P31Prefs.getInt("golsFavor") == 1)//Desbloqueou achievements 1 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN02", true);
	                        }
                        
	                        // The local key is set even when the player is not signed in, so the
	                        // achievement is never offered again on this device.
	                        P31Prefs.setInt("pinn02", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                       
                        if(!P31Prefs.hasKey("pinn03") && golsP1 == 4)//Desbloqueou achievements 4 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN03", true);
	                        }
                        
	                        P31Prefs.setInt("pinn03", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                     
                        if(!P31Prefs.hasKey("pinn04") && golsP1 == 6)//Desbloqueou achievements 6 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN04", true);
	                        }
                        
	                        P31Prefs.setInt("pinn04", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                    }
                    else
                    {                    
                        P31Prefs.setInt("golsContra", (P31Prefs.getInt("golsContra") + 1));//Aumentou gols
                    }
                
                    camScriptVS.ligado = 0;
                
                    //Esconde a bola
                    StartCoroutine(golFunc());
                    iniciado = 0;
                    travado = 1;
                }
            
                if(theCollision.collider == Gol1)
                {
                    StartCoroutine("GolEfeito");//Efeitos do SLOW no GOL
                
                    golsP2 += 1; //Aumenta o placar de gols do P2
                
                    // Mirror of the Gol2 case: a goal in Gol1 while player 1 was kicking is an own
                    // goal.
                    if(jogador == 1)//Se for gol contra, segundo chute do P2, o gol deve ser contatbilizado para o outro simbolo.
                    {
                        golContra = 1;    
                    }
                
                    //Incrementa gols na conta dos google achievements
                    if(meuJogador == 2)
                    {                    
                        P31Prefs.setInt("golsFavor", (P31Prefs.getInt("golsFavor") + 1));//Aumentou gols
                        //Achivments
                        if(!P31Prefs.hasKey("pinn02") && P31Prefs.getInt("golsFavor") == 1)//Desbloqueou achievements 1 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN02", true);
	                        }
                        
	                        P31Prefs.setInt("pinn02", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                       
                        if(!P31Prefs.hasKey("pinn03") && golsP2 == 4)//Desbloqueou achievements 4 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN03", true);
	                        }
                        
	                        P31Prefs.setInt("pinn03", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                     
                        if(!P31Prefs.hasKey("pinn04") && golsP2 == 6)//Desbloqueou achievements 6 goal
                        {
	                        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                        {
	                            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN04", true);
	                        }
                        
	                        P31Prefs.setInt("pinn04", 1);
	                        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                        }
                    }
                    else
                    {                    
                        P31Prefs.setInt("golsContra", (P31Prefs.getInt("golsContra") + 1));//Aumentou gols
                    }
                
                    camScriptVS.ligado = 0;
                
                    StartCoroutine(golFunc());
                    iniciado = 0;
                    travado = 1;                
                }
            }
        
            // Outs are checked after goals so the ball cannot count as both in one trigger; once a
            // goal clears iniciado, this block is skipped.
            if(iniciado == 1 && acabou != 1)
            {                
                if(theCollision.collider == Fora)
                {
                    saiuX = transform.position.x;
                    saiuZ = transform.position.z;
                
                    // The ball is put back on the side wall it left by: x is set to ±11 and z is
                    // clamped to ±17, so the restart spot is always on the field edge.
                    if(saiuX > 0.0f)
                    {
                        saiuX = 11.0f;
                    }
                    else
                    {
                        saiuX = -11.0f;
                    }
                
                    if(saiuZ > 17.0f)
                    {
                        saiuZ = 17.0f;
                    }
                
                    if(saiuZ < -17.0f)
                    {
                        saiuZ = -17.0f;
                    }
                
                    NGUIfora.enabled = true;
                    iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1, "easeType", "easeOutBack"));
                    iniciado = 0;
                    camScriptVS.ligado = 0;
                    travado = 1;
                    StartCoroutine(foraFunc());
                }
            
                // Crowd contact only counts as out while play runs, so a ball already stopped for
                // a goal or out (by Fora above too) is ignored.
                if(theCollision.tag == "Torcida" && iniciado == 1)
                {
                    saiuX = transform.position.x;
                    saiuZ = transform.position.z;
                
                    if(saiuX > 0.0f)
                    {
                        saiuX = 11.0f;
                    }
                    else
                    {
                        saiuX = -11.0f;
                    }
                
                    if(saiuZ > 17.0f)
                    {
                        saiuZ = 17.0f;
                    }
                
                    if(saiuZ < -17.0f)
                    {
                        saiuZ = -17.0f;
                    }
                
                    NGUIfora.enabled = true;
                    iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1, "easeType", "easeOutBack"));
                    iniciado = 0;
                    camScriptVS.ligado = 0;
                    travado = 1;
                    StartCoroutine(foraFunc());
                }
            }
        }
    }
    
    /// <summary>
    /// Collision sounds scale volume with |relative z velocity|/50; a hit at 25 units/s gives 0.5,
    /// and anything at 50 or above is full volume.
    /// </summary>
    void OnCollisionEnter(Collision collision) //Som de colisão da bola com o cenário.
    {
        if(!OpcoesDeJogo.Instance.CPU)
        {
            // GameObject.Find runs on every collision, and the net only ripples when one of these
            // named objects is hit.
            if(collision.gameObject == GameObject.Find("rede001"))
            {
                GameObject.Find("Cena").GetComponent<Animation>().Play("Take 001");//Faz rede tremular.
            }

            if(collision.gameObject == GameObject.Find("rede002"))
            {
                GameObject.Find("Cena").GetComponent<Animation>().Play("Take 001");//Faz rede tremular.
            }

            // Post sounds are skipped while the goal or post sound is already playing, so a ball
            // rattling the post does not restart the clip on every contact.
            if(collision.gameObject == Trave1 && audioGol.isPlaying == false && audioTrave.isPlaying == false)
            {
                trail.enabled = false;
            
                audioTrave.Play();//Som de colisão na trave.
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                audioBate.Play();
            }

            if(collision.gameObject == Trave2 && audioGol.isPlaying == false && audioTrave.isPlaying == false)
            {
                trail.enabled = false;
            
                audioTrave.Play();//Som de colisão na trave.
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.  
                audioBate.Play();
            }
        
            if(collision.gameObject == PinosP1)
            {
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                audioBate.Play();
            
                // Pin, keeper and wall hits are sent unreliably because a lost sound does not
                // affect the match; the volume goes as a string and is parsed back by Som.
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("Som");
                serializer.Serialize(((((Mathf.Abs(collision.relativeVelocity.z))/50))).ToString());//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendUnreliableRealtimeMessageToAll(data);
            }
        
            if(collision.gameObject == PinosP2)
            {
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.  
                audioBate.Play();
            
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("Som");
                serializer.Serialize(((((Mathf.Abs(collision.relativeVelocity.z))/50))).ToString());//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendUnreliableRealtimeMessageToAll(data);
            }
        
            if(collision.gameObject == goleiroP1)
            {
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.  
                audioBate.Play();
            
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("Som");
                serializer.Serialize(((((Mathf.Abs(collision.relativeVelocity.z))/50))).ToString());//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendUnreliableRealtimeMessageToAll(data);
            }
        
            if(collision.gameObject == goleiroP2)
            {
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                audioBate.Play();
            
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("Som");
                serializer.Serialize(((((Mathf.Abs(collision.relativeVelocity.z))/50))).ToString());//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendUnreliableRealtimeMessageToAll(data);
            }
            
            if(collision.gameObject == laterais)
            {
                audioBate.volume = (((Mathf.Abs(collision.relativeVelocity.z))/50));//Definir volume do clap de acordo se resgatando a velocidade de reflexão.  
                audioBate.Play();
            
                UnitySerializer serializer = new UnitySerializer();
                serializer.Serialize("Som");
                serializer.Serialize(((((Mathf.Abs(collision.relativeVelocity.z))/50))).ToString());//Definir volume do clap de acordo se resgatando a velocidade de reflexão.
                byte[] data = serializer.ByteArray;
                GPGMultiplayer.sendUnreliableRealtimeMessageToAll(data);
            }    
        }
    }
    
    /// <summary>
    /// Plays the bounce sound for the opponent's collision; the string must be a float in a format
    /// float.Parse accepts for the current culture.
    /// </summary>
    public void Som(string qualVolume)
    {
        audioBate.volume = float.Parse(qualVolume);
        audioBate.Play();
    } 
                
    /// <summary>
    /// Goal slow-motion: timeScale 0.55 for 0.5 s of scaled time, roughly 0.9 s of real time, then
    /// normal speed and the celebration.
    /// </summary>
    IEnumerator GolEfeito()
    {  
        Time.timeScale = 0.55F;
            
        if(audioTrave.isPlaying == true)
        {
            audioTrave.Stop();
        }
        
        audioGol.volume = 0.8f;
        audioGol.Play();
        
        camScriptVS.gol = 1;
        
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 65, "to", 35, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));
        
        yield return new WaitForSeconds(0.5f);
        
        Time.timeScale = 1.0F;
        NGUIgoal.enabled = true;
        audioGolExplosao.Play();
        
        estrela1.Gira();
        estrela2.Gira();
        estrela3.Gira();
        estrela4.Gira();
        estrela5.Gira();
        estrela6.Gira();
        
        iTween.ShakePosition(cam.gameObject, iTween.Hash("x", 5.0F, "y", 5.0F, "time", 0.5f)); 
        iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1, "easeType", "easeOutBack"));
        // golFunc only resets the ball when iniciado is still 1; by this point OnTriggerEnter has
        // cleared it, so this call does not reset the ball.
        StartCoroutine(golFunc());
        
        particulas1.Emit();
        
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 35, "to", 65, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));
        
        camScriptVS.gol = 0;    
    }
    
    /// <summary>
    /// After a goal, waits 3 s, then puts the ball back at the center spot and clears its motion.
    /// It does nothing if play was already stopped when it started.
    /// </summary>
    IEnumerator golFunc()
    {
        if(iniciado == 1)
        {
            if(audioTrave.isPlaying == true)
            {
                audioTrave.Stop();
            }
        
            yield return new WaitForSeconds(3f);
        
            // Velocity is cleared before and after moving the ball so no leftover momentum carries
            // over through the teleport.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;           
            transform.position = new Vector3(0,0.38f,0);
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            iniciado = 1;
            
            travado = 0;
            
            iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
            trail.enabled = false;
            Destroy(fogoCopia);
            resetaFogo();
            particulas1.emit = false;
            camScriptVS.ligado = 1;
        }
    }
    
    /// <summary>
    /// After an out, waits 2 s and places the ball at the restart spot saved in saiuX/saiuZ. Both
    /// branches of the player check use the same spot.
    /// </summary>
    IEnumerator foraFunc()
    {
        audioFora.Play();
        yield return new WaitForSeconds(2f);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        
        if(jogador == 1)
        {
            transform.position = new Vector3(saiuX,0.38f,saiuZ);
        }
        else
        {
            transform.position = new Vector3(saiuX,0.38f,saiuZ);
        }
        
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        
        iniciado = 1;
        travado = 0;
        
        iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        trail.enabled = false;
        Destroy(fogoCopia);
        resetaFogo();
        camScriptVS.ligado = 1;
    }
    
    /// <summary>
    /// Kicks the ball along the camera's forward direction. A non-zero forcaChute replaces the bar
    /// value; 0 uses the current bar power. travado is set at once so the same kick cannot be
    /// triggered twice.
    /// </summary>
    public void DoInput(int forcaChute)// ATENÇÃO! ESSA É A FUNÇÃO MAIS IMPORTATNTE DO JOGO! BEM PODEROSA!
    {
        //Força que caracteriza o chute não só da força
        if(forcaChute != 0)
        {    
            forca = forcaChute;
        }
        controleBola = 1;
        audioChute.Play();
    
        travado = 1;
        float randForca = 0f;
    
        // Power tiers: above ceil(148 - skill2*0.5) is a full-strength shot with fire, above 130
        // it shows the trail, and above 90 it is mid. With skill2 = 10 the top tier needs more
        // than 143.
        if(forca > Mathf.Ceil(148.0F - (OpcoesDeJogo.Instance.skill2 * 0.5f)))//Full Speed Ahead!
        {
            fogoCopia.GetComponent<ParticleSystem>().Play();
            randForca = Random.Range(forca2, forca3);
            audioTiro.Play();
            
            // The lift force is forca/randForca, so a higher rebote draw gives a flatter shot. For
            // example forca 150 and randForca 5 gives a lift of 30.
            GetComponent<Rigidbody>().AddForce(cam.GetComponent<Transform>().forward.x * (forca * 1.15f), forca / randForca, cam.GetComponent<Transform>().forward.z * (forca * 1.15f),ForceMode.Impulse);//Valores magicos
            GetComponent<Rigidbody>().AddTorque (cam.GetComponent<Transform>().forward.x * (forca * 8.15f), 0, cam.GetComponent<Transform>().forward.z * (forca * 9.15f));//Valores magicos
        }
        else if(forca > 130.0F)//FAST MID
        {
            trail.enabled = true;
            randForca = Random.Range(forca1, forca4);
            GetComponent<Rigidbody>().AddForce(cam.GetComponent<Transform>().forward.x * (forca * 1.15f), forca / randForca, cam.GetComponent<Transform>().forward.z * (forca * 1.15f),ForceMode.Impulse);//Valores magicos
            GetComponent<Rigidbody>().AddTorque (cam.GetComponent<Transform>().forward.x * (forca * 8.15f), 0, cam.GetComponent<Transform>().forward.z * (forca * 9.15f));//Valores magicos
        }
        else if(forca > 90)//MID SPEED
        {
            trail.enabled = false;
            randForca = Random.Range(forca2, forca5);
            GetComponent<Rigidbody>().AddForce(cam.GetComponent<Transform>().forward.x * (forca * 1.15f), forca / randForca, cam.GetComponent<Transform>().forward.z * (forca * 1.15f),ForceMode.Impulse);//Valores magicos
            GetComponent<Rigidbody>().AddTorque (cam.GetComponent<Transform>().forward.x * (forca * 4.15f), 0, 0);//Valores magicos            
        }
        else//SLOOO BOLL
        {
            trail.enabled = false;
            randForca = Random.Range(forca2, forca3);
            GetComponent<Rigidbody>().AddForce(cam.GetComponent<Transform>().forward.x * (forca * 1.15f), forca / randForca, cam.GetComponent<Transform>().forward.z * (forca * 1.15f),ForceMode.Impulse);//Valores magicos
            GetComponent<Rigidbody>().AddTorque (cam.GetComponent<Transform>().forward.x * (forca * 2.15f), 0, 0);//Valores magicos       
        }
    
        // The opponent receives only the power, to play the matching effects; the ball motion
        // reaches them through "Jogo" updates.
        UnitySerializer serializer = new UnitySerializer();
        serializer.Serialize("AdicionaFogo");
        serializer.Serialize(forca.ToString());
        byte[] data = serializer.ByteArray;
        GPGMultiplayer.sendReliableRealtimeMessageToAll(data);
    
        //Esconde barra de força
        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        NGUIchute.enabled = false;
        camScriptVS.travaMovimento = 0;
        // Delays setting controle by 0.5 s so the ball is moving before the resting-ball check in
        // FixedUpdate can end the turn.
        StartCoroutine("Vira");    
    }
    
    IEnumerator Vira()
    {
        yield return new WaitForSeconds(0.5f);
        
        controle = 1;
    }
    
    IEnumerator TiraGolden()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
    }
    
    /// <summary>
    /// Opponent's kick effects. The threshold uses the opponent's skill (skillOP2), matching the
    /// rule the kicker applied with its own skill2. The string must parse as an int.
    /// </summary>
    public void AdicionaFogo(string forcaOP)
    {
        audioChute.Play();
    
        barraTempoChuteOP.enabled = false;
        tempoChuteOP.transform.localScale = Vector3.zero;
        textoChuteOP.transform.localScale = Vector3.zero;
    
        if(int.Parse(forcaOP) > Mathf.Ceil(148.0F - (OpcoesDeJogo.Instance.skillOP2 * 0.5f)))
        {
            fogoCopia.GetComponent<ParticleSystem>().Play();
            audioTiro.Play();
        }
        else if(int.Parse(forcaOP) > 130.0F)
        {
            trail.enabled = true;
        }
    }
    
    /// <summary>
    /// Formats t as mm:ss; for example t = 75.4 gives minutes 1 and seconds 15, shown as "01:15".
    /// </summary>
    string ConvertTimeToString()
    {    
        int minutes =  Mathf.FloorToInt((t % 3600) / 60); // Carrega em que minuto estamos
        int segundos =  Mathf.FloorToInt(t) % 60; //Carrega em que segundo estamos
        
        return minutes.ToString("00") + ":" + segundos.ToString("00"); //Tudo em String
    }
    
    /// <summary>
    /// Makes a fresh fire effect as a child of the ball at its center; callers destroy the previous
    /// copy first.
    /// </summary>
    public void resetaFogo()
    {
        fogoCopia = Instantiate(fogo) as GameObject;
        fogoCopia.transform.parent = gameObject.transform;
        fogoCopia.transform.localPosition = Vector3.zero;        
    }
    
    /// <summary>
    /// End-of-match sequence: tells the opponent the match is over, dims the screen, hides controls
    /// and then shows the win or lose screen with rewards. A draw shows neither screen.
    /// </summary>
    IEnumerator Fim()
    {
        UnitySerializer serializer = new UnitySerializer();
        serializer.Serialize("Acabou");
        byte[] data = serializer.ByteArray;
        GPGMultiplayer.sendReliableRealtimeMessageToAll(data);    
        
        iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(999999);
        iTween.CameraFadeTo(iTween.Hash("amount", 0.3f, "time", 1, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
        acabou = 1;
        travado = 1;
        iniciado = 0;
        
        camScriptVS.ligado = 0;
        
        forca = 0;
        // The opponent timer is moved far off-screen as well as scaled down, so a late tween that
        // scales it back up still leaves it out of view.
        tempoChuteOP.transform.position = new Vector3(1000,3000,0);//TIRA GUI DA TELA
        
        OpcoesDeJogo.Instance.MostraAds = true;
        
        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.3f, "easeType", "easeInBack"));
        
        // Waits 0.4 s so the hide tweens above have mostly finished before the result screen
        // appears.
        yield return new WaitForSeconds(0.4f);
        
        if(!OpcoesDeJogo.Instance.CHALLENGE)
        {
            iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.2f, "easeType", "easeOutBack"));//Animação Moedas
            yield return new WaitForSeconds(0.3f);
        }
    
        if(meuJogador == 1)
        {
            if(golsP1 > golsP2)
            {
                audioGol.volume = 0.4f;
                audioGol.Play();
            
                NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUINomeGCP1Win.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2Win.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUIPlacarWin.text = golsP1 + " X " + golsP2;   
            
                P31Prefs.setInt("partidasGanhasMP", (P31Prefs.getInt("partidasGanhasMP") + 1));
                
                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {   
                    moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");//Pega as moedas
                    // Coins and points are read from the save file, the reward is added, and the
                    // result is saved back; the cached values in OpcoesDeJogo are kept equal to
                    // what was saved.
                    ES2.Save(moedas + OpcoesDeJogo.Instance.ODpremio,"minisoccer.txt?encrypt=true&tag=moedas");//Substitui com mais pontos.
                    OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
                    AtualizaMoedas.Instance.Atualiza();
                
                    pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                    ES2.Save(pontos + OpcoesDeJogo.Instance.ODpontos,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com mais pontos.
                    OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;
                
                    if(PlayGameServices.isSignedIn())
                    {
                        PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                    }
                }
                
                NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");
                PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();                
                
                //Desbloqueando os Achivements
                if(!P31Prefs.hasKey("pinn10") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 200))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN10", true);
	                }
                
	                P31Prefs.setInt("pinn10", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }
            
                if(!P31Prefs.hasKey("pinn11") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 800))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN11", true);
	                }
                
	                P31Prefs.setInt("pinn11", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }

                if(!P31Prefs.hasKey("pinn12") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 1500))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN12", true);
	                }
                
	                P31Prefs.setInt("pinn12", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }
            
                // Awarded for a win without conceding.
                if(!P31Prefs.hasKey("pinn05") && golsP2 == 0)
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN05", true);
	                }
                
	                P31Prefs.setInt("pinn05", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));                
                }
                
                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.2f, "easeType", "easeOutBack"));//Animação Moedas
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    PrizeWinVS.transform.localScale = Vector3.zero;
                    PrizeValorWinVS.transform.localScale = Vector3.zero;
                    PrizeLoseVS.transform.localScale = Vector3.zero;
                    NGUIpointsLose.transform.localScale = Vector3.zero;            
                    NGUIpointsWin.transform.localScale = Vector3.zero;
                }      
            
                promptWin.transform.localPosition = new Vector3(0,296,1);
                promptWin.transform.localScale = Vector3.zero;    
                iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));        
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.6f, "easeType", "easeOutBack"));        
                fogosartificio.Play();
                audioFogos.Play();            
            }
            else if(golsP1 < golsP2)
            {
                NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUINomeGCP1Lose.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2Lose.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUIPlacarLose.text = golsP1 + " X " + golsP2;
                P31Prefs.setInt("partidasPerdidasMP", (P31Prefs.getInt("partidasPerdidasMP") + 1));
                if(!OpcoesDeJogo.Instance.CHALLENGE)  
                {   
                    pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                    // Points never go below 0: a loss larger than the current total saves 0.
                    if((pontos - OpcoesDeJogo.Instance.ODpontosDerrota) >= 0)    
                    {
                        ES2.Save(pontos - OpcoesDeJogo.Instance.ODpontosDerrota,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com menos pontos.
                        OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                    }
                    else
                    {
                        ES2.Save(0,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com 0 pontos, pois não existem pontos negativos.
                        OpcoesDeJogo.Instance.pontos = 0;
                    }
                    
                    if(PlayGameServices.isSignedIn())
                    {
                        PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                    }
                }
                NGUIpointsLose.text = "-" + OpcoesDeJogo.Instance.ODpontosDerrota.ToString() + " " + Localization.Get("Points2");

                promptLose.transform.localPosition = new Vector3(0,296,1);
                promptLose.transform.localScale = Vector3.zero;            
                iTween.ScaleTo(promptLose, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.6f, "easeType", "easeOutBack"));           
            }
        }
        else
        {
            if(golsP1 < golsP2)
            {
                audioGol.volume = 0.4f;
                audioGol.Play();
            
                NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUINomeGCP1Win.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUINomeGCP2Win.text = PlayerPrefs.GetString("nomeGC");
                NGUIPlacarWin.text = golsP1 + " X " + golsP2;         
                P31Prefs.setInt("partidasGanhasMP", (P31Prefs.getInt("partidasGanhasMP") + 1));
                
                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {   
                    moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");//Pega as moedas
                    ES2.Save(moedas + OpcoesDeJogo.Instance.ODpremio,"minisoccer.txt?encrypt=true&tag=moedas");//Substitui com mais pontos.
                    OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
                    AtualizaMoedas.Instance.Atualiza();
                
                    pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                    ES2.Save(pontos + OpcoesDeJogo.Instance.ODpontos,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com mais pontos.
                    OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;
                
                    if(PlayGameServices.isSignedIn())
                    {
                        PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                    }                
                }
                NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");
                PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();   
                
                //Desbloqueando os Achivements
                if(!P31Prefs.hasKey("pinn10") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 200))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN10", true);
	                }
                
	                P31Prefs.setInt("pinn10", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }
            
                if(!P31Prefs.hasKey("pinn11") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 800))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN11", true);
	                }
                
	                P31Prefs.setInt("pinn11", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }

                if(!P31Prefs.hasKey("pinn12") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 1500))
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN12", true);
	                }
                
	                P31Prefs.setInt("pinn12", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
                }
            
                if(!P31Prefs.hasKey("pinn05") && golsP1 == 0)
                {
	                if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	                {
	                    PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN05", true);
	                }
                
	                P31Prefs.setInt("pinn05", 1);
	                P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));                
                }
            
                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.2f, "easeType", "easeOutBack"));//Animação Moedas
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    PrizeWinVS.transform.localScale = Vector3.zero;
                    PrizeValorWinVS.transform.localScale = Vector3.zero;
                    PrizeLoseVS.transform.localScale = Vector3.zero;
                    NGUIpointsLose.transform.localScale = Vector3.zero;            
                    NGUIpointsWin.transform.localScale = Vector3.zero;
                }
            
                promptWin.transform.localPosition = new Vector3(0,296,1);
                promptWin.transform.localScale = Vector3.zero;    
                iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));        
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.6f, "easeType", "easeOutBack"));        
                fogosartificio.Play();
                audioFogos.Play();  
            }
            else if(golsP1 > golsP2)
            {
                NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUINomeGCP1Lose.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUINomeGCP2Lose.text = PlayerPrefs.GetString("nomeGC");
                NGUIPlacarLose.text = golsP1 + " X " + golsP2;
                P31Prefs.setInt("partidasPerdidasMP", (P31Prefs.getInt("partidasPerdidasMP") + 1));
                
                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {    
                    pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                    if((pontos - OpcoesDeJogo.Instance.ODpontosDerrota) >= 0)
                    {
                        ES2.Save(pontos - OpcoesDeJogo.Instance.ODpontosDerrota,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com menos pontos.
                        OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                    }
                    else
                    {
                        ES2.Save(0,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com 0 pontos, pois não existem pontos negativos.
                        OpcoesDeJogo.Instance.pontos = 0;
                    }
                    
                    if(PlayGameServices.isSignedIn())
                    {
                        PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                    } 
                }
            
                NGUIpointsLose.text = "-" + OpcoesDeJogo.Instance.ODpontosDerrota.ToString() + " " + Localization.Get("Points2");    

                promptLose.transform.localPosition = new Vector3(0,296,1);
                promptLose.transform.localScale = Vector3.zero;            
                iTween.ScaleTo(promptLose, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.6f, "easeType", "easeOutBack"));          
            }
        }
        
        yield return new WaitForSeconds(1.6f);
    
        tempoChuteOP.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// A player leaving before the end gives this side a win; nothing happens once the match is
    /// over.
    /// </summary>
    void playerDisconnected(string playerId)
    {    
        if(acabou != 1)
        {
            StartCoroutine("FimDisconect");
        }
    }

    /// <summary>
    /// Win-by-disconnect screen: the same layout as a normal win, with the share button hidden and
    /// the "has left" notice shown. Coins, points and the win count are always awarded, whatever
    /// the score.
    /// </summary>
    IEnumerator FimDisconect()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(999999);
        iTween.CameraFadeTo(iTween.Hash("amount", 0.3f, "time", 1, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
        acabou = 1;
        travado = 1;
        iniciado = 0;
        
        camScriptVS.ligado = 0;
        
        forca = 0;
        tempoChuteOP.transform.position = new Vector3(1000,3000,0);//TIRA GUI DA TELA

        OpcoesDeJogo.Instance.MostraAds = true;
        NGUIShareMP.transform.localScale = Vector3.zero;//Tira botão compartilhar
        
        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(0.0F, 0.0F, 0.0F), "time", 0.5f, "easeType", "easeInBack"));
        
        P31Prefs.setInt("partidasGanhasMP", (P31Prefs.getInt("partidasGanhasMP") + 1));

        if(!OpcoesDeJogo.Instance.CHALLENGE)
        {
            NGUIHasLeft.transform.localScale = new Vector3(1,1,1);        

            moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
            ES2.Save(moedas + OpcoesDeJogo.Instance.ODpremio,"minisoccer.txt?encrypt=true&tag=moedas");//Subtitui o valor das moedas
            OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
                        
            AtualizaMoedas.Instance.Atualiza();

            pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
            ES2.Save(pontos + OpcoesDeJogo.Instance.ODpontos,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com mais pontos.
            OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;
        
            if(PlayGameServices.isSignedIn())
            {
                PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
            }
        }

        yield return new WaitForSeconds(0.4f);
        
        if(!OpcoesDeJogo.Instance.CHALLENGE)
        {
            iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.2f, "easeType", "easeOutBack"));//Animação Moedas
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            PrizeWinVS.transform.localScale = Vector3.zero;
            PrizeValorWinVS.transform.localScale = Vector3.zero;
            PrizeLoseVS.transform.localScale = Vector3.zero;
            NGUIpointsLose.transform.localScale = Vector3.zero;            
            NGUIpointsWin.transform.localScale = Vector3.zero;
        }

        audioGol.volume = 0.4f;
        audioGol.Play();
            
        NGUIPlacarWin.text = golsP1 + " X " + golsP2;   
        NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");
        PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();
        
        if(meuJogador == 1)
        {
            NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
            NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
            NGUINomeGCP1Win.text = PlayerPrefs.GetString("nomeGC");
            NGUINomeGCP2Win.text = OpcoesDeJogo.Instance.nomeGCOP;
        }
        else
        {
            NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
            NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
            NGUINomeGCP1Win.text = OpcoesDeJogo.Instance.nomeGCOP;
            NGUINomeGCP2Win.text = PlayerPrefs.GetString("nomeGC");
        }
          
        //Desbloqueando os Achivements
        if(!P31Prefs.hasKey("pinn10") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 200))
        {
	        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	        {
	            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN10", true);
	        }
            
	        P31Prefs.setInt("pinn10", 1);
	        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
        }
                        
        if(!P31Prefs.hasKey("pinn11") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 800))
        {
	        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	        {
	            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN11", true);
	        }
            
	        P31Prefs.setInt("pinn11", 1);
	        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
        }
        
        if(!P31Prefs.hasKey("pinn12") && ((P31Prefs.getInt("partidasGanhas") + P31Prefs.getInt("partidasGanhasMP")) == 1500))
        {
	        if(PlayGameServices.isSignedIn())//Desbloqueando o achievements
	        {
	            PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PINN12", true);
	        }
            
	        P31Prefs.setInt("pinn12", 1);
	        P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements") + 1));
        }
        
        promptWin.transform.localPosition = new Vector3(0,296,1);
        promptWin.transform.localScale = Vector3.zero;    
        iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.7f, "easeType", "easeOutBack"));
        iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.5f, "easeType", "easeOutBack"));        
        iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 0.6f, "easeType", "easeOutBack"));        
        fogosartificio.Play();
        audioFogos.Play();
                
        yield return new WaitForSeconds(1.6f);
    
        tempoChuteOP.transform.localScale = Vector3.zero;
    }
    
    /// <summary>
    /// Pausing the app mid-match counts once as a loss for this player, records a lost match
    /// and, only when behind on the scoreboard, takes points away. In any multiplayer match it then
    /// leaves the room and returns to the menu on resume.
    /// </summary>
    void OnApplicationPause(bool paused)
    {        
        if(!OpcoesDeJogo.Instance.CPU)
        {
            if(acabou != 1 && jaPerdeu == 0)
            {
                // Records that the leave penalty has been applied.
                jaPerdeu = 1;
            
                P31Prefs.setInt("partidasPerdidasMP", (P31Prefs.getInt("partidasPerdidasMP") + 1));

                if(!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    if(meuJogador == 1)
                    {
                        if(golsP1 < golsP2)
                        {
                            pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                            if((pontos - OpcoesDeJogo.Instance.ODpontosDerrota) >= 0)
                            {
                                ES2.Save(pontos - OpcoesDeJogo.Instance.ODpontosDerrota,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com menos pontos.
                                OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                            }
                            else
                            {
                                ES2.Save(0,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com 0 pontos, pois não existem pontos negativos.
                                OpcoesDeJogo.Instance.pontos = 0;
                            }
                            
                            if(PlayGameServices.isSignedIn())
                            {
                                PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                            }
                        }
                    }
                    else
                    {
                        if(golsP1 > golsP2)
                        {
                            pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");//Pega os pontos
                            if((pontos - OpcoesDeJogo.Instance.ODpontosDerrota) >= 0)
                            {
                                ES2.Save(pontos - OpcoesDeJogo.Instance.ODpontosDerrota,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com menos pontos.
                                OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                            }
                            else
                            {
                                ES2.Save(0,"minisoccer.txt?encrypt=true&tag=pontos");//Substitui com 0 pontos, pois não existem pontos negativos.
                                OpcoesDeJogo.Instance.pontos = 0;
                            }
                            
                            if(PlayGameServices.isSignedIn())
                            {
                                PlayGameServices.submitScore("LEADERBOARD_ID_PONTOS", OpcoesDeJogo.Instance.pontos);
                            }
                        }
                    }
                }
            }   
        }
        
        if(!OpcoesDeJogo.Instance.CPU)
        {
            GPGMultiplayer.leaveRoom();
            OpcoesDeJogo.Instance.MostraAds = true;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        
            // Loading the menu only on resume (paused false) keeps the scene from changing while
            // the app is in the background.
            if(!paused)
            {
                Application.LoadLevel("Menu");
            }
        }
    }
	
	/// <summary>
	/// Dispatches realtime messages by the leading string tag. The payload after the tag must be
	/// read in the same order the sender serialized it; an unknown tag is ignored. The "Jogo"
	/// message is only applied while it is the opponent's turn, so the local simulation is never
	/// overwritten during our own kick.
	/// </summary>
	private void onRealTimeMessageReceivedEvent( string senderParticipantId, byte[] data )
	{
        UnitySerializer deserializer = new UnitySerializer(data);
        string msgType = deserializer.DeserializeString();
		switch(msgType)
        {
            case "Jogo":
            if(jogador != meuJogador)
            {
                cam.rotation = deserializer.DeserializeQuaternion();

                cam.position = deserializer.DeserializeVector3();

                // The remote clock replaces the local one each message, so while the opponent
                // kicks the match time shown here follows theirs.
                t = deserializer.DeserializeFloat();

                barraTempoChuteOP.fillAmount = deserializer.DeserializeFloat();
                
                                
                Vector3 bola_position = deserializer.DeserializeVector3();
                Quaternion bola_rotation = deserializer.DeserializeQuaternion();
                // Gravity is turned off because the ball position is set directly from the
                // network; with gravity on, physics would pull the ball between updates and it
                // would jitter.
                gameObject.GetComponent<Rigidbody>().useGravity = false;//Retira a gravidade da bola remota
                transform.position = bola_position;
                // Rotation is eased toward the received value with a factor of deltaTime*30 (about
                // 0.6 at 50 FPS) to smooth out gaps between unreliable packets, while position
                // snaps straight to the received value.
                transform.rotation = Quaternion.Lerp(transform.rotation, bola_rotation, Time.deltaTime * 30);                               
            }
            break;
 
            case "RecebeControleInicio":
            controleInicioAdversario = 1; 
            break; 

            case "Golden":
            audioFora.Play();
            iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1.0F, 1.0F, 1.0F), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));//Mostra golden goal
            goldenGoal = 1;//Sinaliza o golden goal 
            break; 

            case "Acabou":
	        if(acabou != 1)
	        {
	            travado = 1;//Impede que mais forças sejam inseridas
            
	            //Salva dados
	            audioAcabou.Play();//Apita e para a partida
	            iniciado = 0;//Impede inserções de força no jogador
	            acabou = 1;
	            
	            StartCoroutine("Fim");    
	        }            
            break;
            
            case "Vira":
            camScriptVS.Vira("OK");
            break;
            
            // The payload is the sender's meuJogador as a string; the camera script takes it to
            // decide whose turn follows the own goal.
            case "GolContra":
            camScriptVS.Vira( deserializer.DeserializeString() );
            break;

            case "Som":
            Som(deserializer.DeserializeString());
            break;
            
            case "AdicionaFogo":
            AdicionaFogo(deserializer.DeserializeString());
            break;
        }
      
	}
    
    /// <summary>
    /// Losing the room connection before the end is treated the same as the opponent leaving.
    /// </summary>
    void onDisconnectedFromRoomEvent()
	{
        if(acabou != 1)
        { 
            StartCoroutine("FimDisconect"); 
        } 
	}
}
