/*
 * Runs the online match search and the countdown into a match on Play Games real-time multiplayer.
 * IniciaBuscaIOS subscribes to the room events, creates a room and starts a 60-second search
 * timer. When the room connects, the bet comes off the saved coins, a field is drawn and this
 * player's profile goes to the opponent. The opponent's packet decides who is server, fills the
 * opponent panel and starts IniciaJogo, whose 5-second countdown loads the field. Desabilita,
 * OnDisable and the timeout drop the handlers and timers, and playerDisconnected and
 * OnApplicationPause record a win or loss, shared through OpcoesDeJogo.
 */
using UnityEngine;
using System.Collections;

public class ProcuraOD : MonoBehaviour {
	
	public GameObject promptBusca;
	public GameObject promptSkillsAdversario;
	public GameObject promptEsperaInicio;
	public GameObject promptRetry;
	public UILabel tempoBusca;
	public UILabel tempoBuscaInicio;
	public UILabel divisaoTextoOP;	
	public GameObject SeloOP;
	public UISprite escudoTimeOP;
	public UILabel nomeGCP2;
	public UITexture fotoFaceOP;
	
	private int skillOP1;
	private int skillOP2;
	private int skillOP3;
	private int skillOP4;
	/// <summary>
	/// Set to 1 once a room is connected and the bet taken; OnApplicationPause counts a loss only
	/// while it is 1.
	/// </summary>
	private int perderPontos = 0;
	private int moedasSalvas;
	private int moedas;
	/// <summary>
	/// Guards the win and loss paths so only one of them records a result for each search.
	/// </summary>
	private int jaPerdeu = 0;
	private int desconectou = 0;
	
	
	private int qualFase;
	private string levelName;
	
	public string fase;
	public string idConvite;
	/// <summary>
	/// Search seconds left; Cronometro counts it down once per second and gives up at 0.
	/// </summary>
	public int tempo = 60;
	/// <summary>
	/// Kickoff seconds left; the start and reset paths set it to 5, and CronometroInicio loads the
	/// field at 0.
	/// </summary>
	public int tempoInicio = 6;
	public AudioSource beep;
	/// <summary>
	/// Opponent's division shown in the panel; it keeps its last value when the opponent sends 0 or
	/// fewer points.
	/// </summary>
	private int divisaoOP = 10;
	
	void Start(){
		// Random draw sent to the opponent; the side with the larger of the two draws is server.
		OpcoesDeJogo.Instance.SorteioServer = Random.Range(0,100000);		
	}
	
	public void IniciaBuscaIOS() {
		
		// Both guards are cleared so the new search can take the bet and record one result again.
		perderPontos = 0;
		jaPerdeu = 0;
		
		OpcoesDeJogo.Instance.CHALLENGE = false;
			
		tempo = 60;
		tempoInicio = 5;
		tempoBusca.text = tempo.ToString ();
		tempoBuscaInicio.text = tempoInicio.ToString ();		
		
		
		// Each += must be undone through Desabilita or OnDisable before the next search, or every
		// event would reach these handlers twice.
		Prime31.GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		Prime31.GPGMultiplayerManager.onRoomConnectedEvent += onRoomConnectedEvent;	
		Prime31.GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;
		Prime31.GPGMultiplayer.createRoomProgrammatically(1,1,0, 1);
		
		
		// After one second, Cronometro runs every second until it is cancelled.
		InvokeRepeating("Cronometro", 1, 1);	
        
	}
	
	
	/// <summary>
	/// Runs Desabilita's cleanup but for leaving the room (the match goes on in it when the field
	/// loads), so turning the object off also ends the search and drops the subscriptions.
	/// </summary>
	void OnDisable() {
		
		perderPontos = 0;
		
		CancelInvoke ("Cronometro");
		CancelInvoke ("CronometroInicio");
		tempo = 60;
		tempoInicio = 5;
		
		Prime31.GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		Prime31.GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;	
		Prime31.GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
		
	}
	
	
	public void Desabilita()
	{
		perderPontos = 0;
			
		CancelInvoke ("Cronometro");
		CancelInvoke ("CronometroInicio");
		tempo = 60;
		tempoInicio = 5;
		Prime31.GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		Prime31.GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;	
		Prime31.GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
		Prime31.GPGMultiplayer.leaveRoom();
		
	}
	
	/// <summary>
	/// Same reset as Desabilita, without leaving the room or removing handlers, followed by a
	/// switch to the prompt menu.
	/// </summary>
	void playerConnectionFailedEvent( string error ){
		perderPontos = 0;
		CancelInvoke("CronometroInicio");
		CancelInvoke("Cronometro");
		tempo = 60;
		tempoInicio = 5;
		ControlaMenus.Instance.menuNovo = "PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
		
	}
	
	public void Retry(){
		tempo = 60;
		tempoInicio = 5;
		perderPontos = 0;
		// The retry prompt collapses and the search prompt grows back around a fresh search;
		// IniciaBuscaIOS resets the timers again.
		iTween.ScaleTo(promptRetry, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.2, "easeType", "easeInBack"));	
		IniciaBuscaIOS();
		iTween.ScaleTo(promptBusca, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5, "easeType", "easeOutBack"));
		
	}
	
	/// <summary>
	/// Charges the bet and draws a field as onRoomConnectedEvent does, but without stopping the
	/// search timer or sending the profile.
	/// </summary>
	public void playerConnected(string playerId) {
		
		perderPontos = 1;
		
        iTween.ScaleTo(promptBusca, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5, "easeType", "easeInBack"));
		
		
		OpcoesDeJogo.Instance.MULTIPLAYER = true;
		
		moedasSalvas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		
		ES2.Save<int>(moedasSalvas - OpcoesDeJogo.Instance.ODaposta, "minisoccer.txt?encrypt=true&tag=moedas");
		
		OpcoesDeJogo.Instance.moedas = moedasSalvas - OpcoesDeJogo.Instance.ODaposta;
		
		AtualizaMoedas.Instance.comSom = false;
		AtualizaMoedas.Instance.Atualiza();
		AtualizaMoedas.Instance.comSom = true;
			
		qualFase = Random.Range (1,5);
		
		switch(qualFase)
		{
			case 1:
				levelName = "Dia";
			break;
			
			case 2:
				levelName = "Noite";
			break;
			
			
			case 3:
				levelName = "Chuva";
			break;
			
			case 4:
				levelName = "Dia";
			break;
			
			case 5:
				levelName = "Dia";
			break;
		}
		    
    }
    
	public void onRoomConnectedEvent( Prime31.GPGRoom room, Prime31.GPGRoomUpdateStatus status){
		
		perderPontos = 1;			
		CancelInvoke ("Cronometro"); // The search ends: its timeout must not cancel the kickoff.
		
        iTween.ScaleTo(promptBusca, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5, "easeType", "easeInBack"));
		
		OpcoesDeJogo.Instance.MULTIPLAYER = true;
		
		// The bet is deducted as soon as a match is found, e.g. 500 saved coins with a 100 bet
		// saves and shows 400; the coin display refreshes without its sound.
		moedasSalvas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		
		ES2.Save<int>(moedasSalvas - OpcoesDeJogo.Instance.ODaposta, "minisoccer.txt?encrypt=true&tag=moedas");
		
		OpcoesDeJogo.Instance.moedas = moedasSalvas - OpcoesDeJogo.Instance.ODaposta;
		
		AtualizaMoedas.Instance.comSom = false;
		AtualizaMoedas.Instance.Atualiza();
		AtualizaMoedas.Instance.comSom = true;
		
		// The int overload of Random.Range excludes its upper bound, so qualFase is 1 to 4: Dia
		// has two chances in four, Noite and Chuva one each.
		qualFase = Random.Range (1,5);
		
		switch(qualFase)
		{
			case 1:
				levelName = "Dia";
			break;
			
			case 2:
				levelName = "Noite";
			break;
			
			
			case 3:
				levelName = "Chuva";
			break;
			
			case 4:
				levelName = "Dia";
			break;
			
			case 5:
				levelName = "Dia";
			break;
		}
		
		
		// Packet order, read back in the same order by the receive handlers: draw, points, team,
		// four skill levels, Play Games name, Facebook id or "-" when none is saved, drawn field.
		var data = new UnitySerializer();
		
		data.Serialize (OpcoesDeJogo.Instance.SorteioServer);
		data.Serialize (OpcoesDeJogo.Instance.pontos);		
		data.Serialize (OpcoesDeJogo.Instance.TIMEP1);
		data.Serialize (ES2.Load<int>("minisoccer.txt?tag=skill1"));
		data.Serialize (ES2.Load<int>("minisoccer.txt?tag=skill2"));
		data.Serialize (ES2.Load<int>("minisoccer.txt?tag=skill3"));
		data.Serialize (ES2.Load<int>("minisoccer.txt?tag=skill4"));
		data.Serialize (PlayerPrefs.GetString("nomeGC"));
		if(PlayerPrefs.HasKey("IdFace"))
		{
			data.Serialize (PlayerPrefs.GetString("IdFace"));
		}else
		{
			data.Serialize ("-");
		}
		data.Serialize (levelName);
						
		byte[] byteArray = data.ByteArray;
		Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);
		
    }
	
	/// <summary>
	/// Ends the search, stopping the kickoff countdown, and tells the player the opponent left.
	/// </summary>
	void onDisconnectedFromRoomEvent(){
		
		StopCoroutine("IniciaJogo");
		CancelInvoke ("CronometroInicio");
		tempoInicio = 5;
		Desabilita(); // The search is over: nothing left to lose, and no room events for a new one.
		
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.PoePrompt();
		
	}
	
	/// <summary>
	/// Reads the profile packet with the same steps as onRealTimeMessageReceivedEvent.
	/// </summary>
	void receivedRawData(string playerId, byte[] data){
		
		var stream = new UnitySerializer(data);
		
		int passaSorteio = stream.DeserializeInt();
		
		if(passaSorteio < OpcoesDeJogo.Instance.SorteioServer)
		{
			OpcoesDeJogo.Instance.SERVER = true;
		}else{
			OpcoesDeJogo.Instance.SERVER = false;
		}
		
		int pontosOP = stream.DeserializeInt();
		
		if(pontosOP > 0)
		{
			divisaoOP = (int)(10 - Mathf.Floor(pontosOP/100));
		}
		
		SeloOP.GetComponent<CoresDivisions>().MudaCorOP(divisaoOP);
		
		divisaoTextoOP.text = divisaoOP.ToString();
		
		string passaTimeCPU = stream.DeserializeString();		
		OpcoesDeJogo.Instance.TIMECPU = passaTimeCPU;
		
		escudoTimeOP.spriteName = "TIME-" + passaTimeCPU;
		
		skillOP1 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP1 = skillOP1;
		skillOP2 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP2 = skillOP2;
		skillOP3 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP3 = skillOP3;
		skillOP4 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP4 = skillOP4;
		
		VerificaSkillsOP();
		
		string passaNomeGC = stream.DeserializeString();
		
		OpcoesDeJogo.Instance.nomeGCOP = passaNomeGC; 
		
		nomeGCP2.text = passaNomeGC;
		
		string passaIDFace = stream.DeserializeString();
		
		if(passaIDFace != "-" && passaIDFace != string.Empty)
		{
			Prime31.Facebook.instance.fetchProfileImageForUserId(passaIDFace, (tex) =>
	        {
	            if( tex != null )
					fotoFaceOP.GetComponent<UITexture>().mainTexture = tex;
	        });
		}
		
		fase = stream.DeserializeString();
		
		StartCoroutine("IniciaJogo");
		
	}
	
	
	/// <summary>
	/// Reads the opponent's profile in the order onRoomConnectedEvent writes it, shows it in the
	/// opponent panel, copies it into OpcoesDeJogo and starts the kickoff.
	/// </summary>
	private void onRealTimeMessageReceivedEvent( string senderParticipantId, byte[] data ){
		
		var stream = new UnitySerializer(data);
		
		int passaSorteio = stream.DeserializeInt();
		
		// This side is server when the opponent's draw is smaller; with equal draws both sides end
		// up non-server.
		if(passaSorteio < OpcoesDeJogo.Instance.SorteioServer)
		{
			OpcoesDeJogo.Instance.SERVER = true;
		}else{
			OpcoesDeJogo.Instance.SERVER = false;
		}
		
		int pontosOP = stream.DeserializeInt();
		
		// Example: 250 points gives 10 - 2 = division 8.
		if(pontosOP > 0)
		{
			divisaoOP = (int)(10 - Mathf.Floor(pontosOP/100));
		}
		
		SeloOP.GetComponent<CoresDivisions>().MudaCorOP(divisaoOP);
		
		divisaoTextoOP.text = divisaoOP.ToString();
		
		string passaTimeCPU = stream.DeserializeString();		
		OpcoesDeJogo.Instance.TIMECPU = passaTimeCPU;
		
		escudoTimeOP.spriteName = "TIME-" + passaTimeCPU;
		
		skillOP1 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP1 = skillOP1;
		skillOP2 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP2 = skillOP2;
		skillOP3 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP3 = skillOP3;
		skillOP4 = stream.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP4 = skillOP4;
		
		VerificaSkillsOP();
		
		string passaNomeGC = stream.DeserializeString();
		
		OpcoesDeJogo.Instance.nomeGCOP = passaNomeGC; 
		
		nomeGCP2.text = passaNomeGC;
		
		string passaIDFace = stream.DeserializeString();
		
		// The sender writes "-" when it has no Facebook id, so only a real id fetches a photo, and
		// the picture is applied only if the fetch returns a texture.
		if(passaIDFace != "-" && passaIDFace != string.Empty)
		{
			Prime31.Facebook.instance.fetchProfileImageForUserId(passaIDFace, (tex) =>
	        {
	            if( tex != null )
					fotoFaceOP.GetComponent<UITexture>().mainTexture = tex;
	        });
		}
		
		// The opponent's drawn field; only the non-server side uses it, in CronometroInicio.
		fase = stream.DeserializeString();
		
		// Started by name so StopCoroutine("IniciaJogo") in the disconnect and pause paths can
		// stop it.
		StartCoroutine("IniciaJogo");
		
	}
	
	
	/// <summary>
	/// After half a second it shows the opponent's skills and the waiting prompt, then ticks the
	/// kickoff countdown once a second.
	/// </summary>
	IEnumerator IniciaJogo()
	{
		
		yield return new WaitForSeconds (0.5f);
		
		iTween.ScaleTo (promptSkillsAdversario, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.6, "easeType", "easeOutBack"));
		
		iTween.ScaleTo (promptEsperaInicio, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.9, "easeType", "easeOutBack"));
		
		InvokeRepeating ("CronometroInicio", 1, 1);
		
	}
	
	/// <summary>
	/// Example: from 60 the label reads 59, 58 and so on; at 0 the search is torn down and the
	/// retry prompt appears.
	/// </summary>
	public void Cronometro () {
		
		tempo--;

		tempoBusca.text = tempo.ToString ();
		
		
		if(tempo <= 0)
		{
			Desabilita();

			NotFound();		
			CancelInvoke ("Cronometro");
		}
		
	}
	/// <summary>
	/// Each tick beeps and counts down from 5; at 2 the music fades out over one second, and at 0
	/// the countdown stops and the field loads.
	/// </summary>
	public void CronometroInicio () {
		
		beep.Play ();
		
		tempoInicio--;
		tempoBuscaInicio.text = tempoInicio.ToString ();
		
		
		if(tempoInicio == 2)
		{
			iTween.AudioTo(GameObject.Find ("Musica"), iTween.Hash("volume", 0, "time", 1));		
		}		
		
		if(tempoInicio <= 0)
		{
			CancelInvoke ("CronometroInicio");
			
			// The menu and prompt singletons are destroyed and garbage is collected just before
			// the scene change.
			Destroy(ControlaMenus.Instance);
			Destroy(AnimaPrompts.Instance);
			System.GC.Collect();
			
			// The server plays its own draw; the other side takes the field the server sent,
			// falling back to its own draw when that name is not one of the three fields.
			if(OpcoesDeJogo.Instance.SERVER)
			{
				Application.LoadLevel(levelName);
			}
			else
			{
				Application.LoadLevel(FaseValida(fase) ? fase : levelName);
			}
		}
	}
	
	/// <summary>
	/// True only for the three field scene names the draw can produce.
	/// </summary>
	private static bool FaseValida(string nome)
	{
		return nome == "Dia" || nome == "Noite" || nome == "Chuva";
	}
	
	/// <summary>
	/// Swaps the search prompt for the retry prompt.
	/// </summary>
	private void NotFound()
	{
		iTween.ScaleTo(promptBusca, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.2, "easeType", "easeInBack"));
		iTween.ScaleTo(promptRetry, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5, "easeType", "easeOutBack"));
	}
	
	/// <summary>
	/// Colors the opponent's skill bars yellow up to each level, e.g. skillOP2 = 3 lights S2B1P2 to
	/// S2B3P2; a loop stops at the first bar not found, and a level of 0 lights none.
	/// </summary>
	void VerificaSkillsOP(){
		
		for(int i = 1; i <= skillOP1; i++)
		{
			 GameObject barra = GameObject.Find ("S1B" + i.ToString() + "P2");
			 if(barra == null) break;
			 barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}
		
		for(int i = 1; i <= skillOP2; i++)
		{
			 GameObject barra = GameObject.Find ("S2B" + i.ToString() + "P2");
			 if(barra == null) break;
			 barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}
		
		for(int i = 1; i <= skillOP3; i++)
		{
			 GameObject barra = GameObject.Find ("S3B" + i.ToString() + "P2");
			 if(barra == null) break;
			 barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}
		
		for(int i = 1; i <= skillOP4; i++)
		{
			 GameObject barra = GameObject.Find ("S4B" + i.ToString() + "P2");
			 if(barra == null) break;
			 barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}		
	}
	
	
	/// <summary>
	/// Counts a multiplayer win when the opponent leaves, only if no result has been recorded for
	/// this search yet.
	/// </summary>
	void playerDisconnected( string playerId ){
		
		if(jaPerdeu == 0)
		{
		
			jaPerdeu = 1;
			
			StopCoroutine("IniciaJogo");
			
			CancelInvoke ("Cronometro");
			CancelInvoke ("CronometroInicio");
			tempo = 60;
			tempoInicio = 5;
			
			// Clearing perderPontos keeps a later app pause from also counting a loss.
			perderPontos = 0;
			
			AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
			AnimaPrompts.Instance.PoePrompt();
			
			P31Prefs.setInt("partidasGanhasMP", P31Prefs.getInt("partidasGanhasMP") + 1);	
			
		}

	}
	
	/// <summary>
	/// Acts on the first pause callback after a room connects, whatever paused holds: it counts a
	/// loss, refreshes the points, submits them when signed in and returns to the prompt menu.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if(perderPontos == 1 && jaPerdeu == 0)
		{
			
			jaPerdeu = 1;
			
			StopCoroutine("IniciaJogo");		
			
			CancelInvoke ("Cronometro");
			CancelInvoke ("CronometroInicio");
			tempo = 60;
			tempoInicio = 5;
			
			Loading.Instance.ReduzLoading();
			
			desconectou = 1;
			
			P31Prefs.setInt("partidasPerdidasMP", P31Prefs.getInt("partidasPerdidasMP") + 1);
			
			AtualizaPontos.Instance.Atualiza();
			
			if(Prime31.PlayGameServices.isSignedIn())
			{
				Prime31.PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", OpcoesDeJogo.Instance.pontos, string.Empty);	
			}
			
			Loading.Instance.FechaLoading();
			
			// The room is left too, so the other phone sees this one leave (as JogoVS does), and
			// its events are dropped, so a new search handles each of them once.
			Desabilita();
			
			ControlaMenus.Instance.menuNovo = "PromptMenu";
			ControlaMenus.Instance.TrocaMenus();
			
		}
	}
	
}
