using UnityEngine;

/// <summary>
/// The game options, kept across scenes on the object "Opcoes": match mode, teams, the cup in
/// progress, coins, points, skills and the online match amounts. When the first copy wakes it
/// reads the save (writing the starting save for a new player); a copy in a later scene
/// destroys itself.
/// </summary>
public class OpcoesDeJogo : MonoBehaviour {
	private static OpcoesDeJogo instancia;

	/// <summary>The copy in use; found in the scene when asked before it woke.</summary>
	public static OpcoesDeJogo Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<OpcoesDeJogo>();
			}
			return instancia;
		}
	}

	[Header ("MODO DE JOGO ___________")]
	public bool CPU = true; //Partida contra o computador
	public bool MULTIPLAYER; //Partida online
	public bool SERVER; //Este telefone é o jogador 1 da partida online
	public bool CHALLENGE; //Desafio a um amigo: não vale pontos nem moedas
	public int SorteioServer; //Sorteio que decide quem é o server
	public bool MostraAds; //Mostra um anúncio ao voltar ao menu
	[Header ("TIMES E COPA ____________")]
	public string TIMEP1 = ""; //Time do jogador
	public string TIMECPU = ""; //Time do adversário
	public string nomeGCOP = ""; //Nome do adversário online
	public string qualCopa = "NENHUMA"; //BRASIL, EUROPA, MUNDO ou NENHUMA
	public int round = 1; //Rodada da copa
	[Header ("SAVE ___________________")]
	public int moedas;
	public int pontos;
	public int skill1;
	public int skill2;
	public int skill3;
	public int skill4;
	public int skillOP1; //Skills do adversário online
	public int skillOP2;
	public int skillOP3;
	public int skillOP4;
	[Header ("PARTIDA ONLINE _________")]
	public int ODaposta = 20; //Moedas pagas ao entrar na sala
	public int ODpremio = 40; //Moedas ganhas na vitória
	public int ODpontos = 20; //Pontos ganhos na vitória
	public int ODpontosDerrota = 10; //Pontos perdidos na derrota

	/// <summary>
	/// The division from the points: 10 at 0 points, one up each 100 points, never below 1
	/// (350 points give 7, 900 or more give 1).
	/// </summary>
	public int divisao {
		get { return Mathf.Max(1, 10 - pontos / 100); }
	}

	// The save is read here, before any Start, so the menus find it loaded.
	void Awake () {
		if (instancia != null && instancia != this) {
			Destroy(gameObject);
			return;
		}
		instancia = this;
		DontDestroyOnLoad(gameObject);

		try {
			moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		}
		catch (System.Exception) {
			SaveInicial();
			moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		}
		pontos = ES2.Load<int>("minisoccer.txt?tag=pontos");
		skill1 = ES2.Load<int>("minisoccer.txt?tag=skill1");
		skill2 = ES2.Load<int>("minisoccer.txt?tag=skill2");
		skill3 = ES2.Load<int>("minisoccer.txt?tag=skill3");
		skill4 = ES2.Load<int>("minisoccer.txt?tag=skill4");
		TIMEP1 = ES2.Load<string>("minisoccer.txt?tag=time" + ES2.Load<int>("minisoccer.txt?tag=timeEmUso"));

		if (P31Prefs.hasKey("CopaAtual")) {
			qualCopa = P31Prefs.getString("CopaAtual");
		}
		if (P31Prefs.hasKey("Round")) {
			round = P31Prefs.getInt("Round");
		}
		// The Play Games name that the online screens show.
		if (Prime31.PlayGameServices.isSignedIn()) {
			PlayerPrefs.SetString("nomeGC", Prime31.PlayGameServices.getLocalPlayerInfo().name);
		}
	}

	/// <summary>
	/// A new player: every tag the scripts load, with 100 coins, 0 points, skills at 0, ball 1
	/// owned and in use and the nine starting teams with the first in use; sound on.
	/// </summary>
	void SaveInicial () {
		string[] times = { "CARIOCA", "PAULISTA", "MINEIRO", "GAUCHO", "BAIANO", "PARANAENSE", "PERNAMBUCANO", "CEARENSE", "GOIANO" };

		ES2.Save<int>(100, "minisoccer.txt?tag=moedas");
		ES2.Save<int>(0, "minisoccer.txt?tag=pontos");
		ES2.Save<int>(0, "minisoccer.txt?tag=skill1");
		ES2.Save<int>(0, "minisoccer.txt?tag=skill2");
		ES2.Save<int>(0, "minisoccer.txt?tag=skill3");
		ES2.Save<int>(0, "minisoccer.txt?tag=skill4");
		ES2.Save<int>(1, "minisoccer.txt?tag=contagemBolas");
		ES2.Save<int>(1, "minisoccer.txt?tag=bola1");
		ES2.Save<int>(1, "minisoccer.txt?tag=bolaEmUso");
		ES2.Save<int>(times.Length, "minisoccer.txt?tag=contagemTimes");
		for (int i = 0; i < times.Length; i++) {
			ES2.Save<string>(times[i], "minisoccer.txt?tag=time" + (i + 1));
		}
		ES2.Save<int>(1, "minisoccer.txt?tag=timeEmUso");
		// The division the player starts in, so a later promotion shows in MenuOnlineDivision.
		P31Prefs.setInt("DivisaoAtual", 10);
		// Sound on, as the game starts playing it.
		PlayerPrefs.SetInt("Som", 1);
	}
}
