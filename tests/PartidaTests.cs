// The match against the computer through the host. The Copa scene's own
// scripts are not in the repository, so each test saves the cup in progress and its round, opens
// the Menu, sets the opponent in the options and loads the match scene, as Copa would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PartidaTests : IDisposable {
	readonly string pasta = Path.Combine(Path.GetTempPath(), "partida-tests-" + Guid.NewGuid().ToString("N"));

	public PartidaTests() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", pasta);
		UnityEngine.Random.Seed(5);
	}

	public void Dispose() {
		Engine.Reset();
		AudioListener.pause = false;
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(pasta, true);
	}

	[Fact]
	public void PartidaContraOComputadorGolFimDeTempoETelaDeVitoria() {
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Assert.Equal("TIME-PAULISTA", Sprite("NGUIflag2"));
		Assert.Equal("TIME-CARIOCA", Sprite("NGUIflag1"));
		Assert.Equal("bola1", jogo.renderer.material.mainTexture.name);
		float barra = Fill("NGUItraco");
		Roda("tick 0.1");
		Assert.NotEqual(barra, Fill("NGUItraco")); // the power bar swings while the ball rests

		Roda("drag 20");
		Roda("tap Bola Chute");
		Roda("tick 0.2");
		Assert.True(jogo.rigidbody.velocity.z > 1f, "the shot runs toward Gol2");
		Assert.False(Colisor("NGUIchute")); // one kick per tap
		Roda("enter Bola Gol2");
		Roda("tick 4");
		Assert.Equal("1  0", Label("NGUIplacar"));
		Assert.Equal(new Vector3(0, 0.38f, 0), jogo.transform.position); // back on the centre spot

		// The computer's turn, then the player's again: the kick button takes taps. The clock runs out
		// during the player's shot and the match ends when the ball stops.
		Roda("tick 8");
		Assert.Equal(1, jogo.jogador);
		Assert.True(Colisor("NGUIchute"));
		Roda("set Bola t 0.3");
		Roda("tap Bola Chute");
		Roda("tick 12");
		Assert.Equal("00:00", Label("NGUItempoJogo"));
		Assert.Equal(Vector3.one, Escala("promptWin"));
		Assert.Equal("1 X 0", Label("NGUIPlacarWin"));
		Assert.Equal("+30", Label("NGUIPrize"));
		Assert.Equal(2, P31Prefs.getInt("Round"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhas"));
		Assert.Equal(1, P31Prefs.getInt("golsFavor"));
		Assert.Equal(1, P31Prefs.getInt("pinn02")); // first goal
		Assert.Equal(1, P31Prefs.getInt("pinn05")); // a win without conceding
		Assert.Empty(Engine.errors);
	}

	/// <summary>A cup's last two rounds, each cup by its own branch: the round win pays 30/50/70 and
	/// opens Copa, the final pays 100/300/500, unlocks the next cup and clears the cup.</summary>
	[Theory]
	[InlineData("BRASIL", 30, 100, "pinn06", 1, 0)]
	[InlineData("EUROPA", 50, 300, "pinn07", 0, 1)]
	[InlineData("MUNDO", 70, 500, "pinn08", 0, 0)]
	public void RodadaPagaECarregaACopaCampeaoPagaEVoltaAoMenu(string copa, int premio, int premioCampeao, string conquista, int europa, int mundo) {
		Partida("Noite", copa, 8);
		Fim(1, 0);
		Assert.Equal("+" + premio, Label("NGUIPrize"));
		Roda("tap GameplayNGUIControle NextGanhou");
		Roda("tick 5");
		Assert.Equal("Copa", Application.loadedLevelName);
		Assert.Equal(100 + premio, Salvo("moedas"));
		Assert.Equal(9, P31Prefs.getInt("Round"));

		Roda("load Chuva"); // Copa opens the final
		Roda("tick 2.5");
		Fim(2, 1);
		Assert.Equal(Vector3.one, Escala("promptCampeao"));
		Assert.Equal("+" + premioCampeao, Label("NGUIPrizeCampeao"));
		Assert.Equal("COPA" + copa, Sprite("TacaCCPU"));
		Roda("tap GameplayNGUIControle NextCampeao");
		Roda("tick 5");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(100 + premio + premioCampeao, Salvo("moedas"));
		Assert.Equal("NENHUMA", P31Prefs.getString("CopaAtual"));
		Assert.Equal(1, P31Prefs.getInt("Round"));
		Assert.Equal(1, P31Prefs.getInt(conquista));
		Assert.Equal(europa, P31Prefs.getInt("CopaEuropa"));
		Assert.Equal(mundo, P31Prefs.getInt("CopaMundo"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PausaParaOTempoEEscapeRetomaSairPerdendoContaDerrota() {
		Jogo jogo = Partida("Dia", "BRASIL", 3);
		Roda("set Bola golsP2 1");
		Roda("tap PauseNGUI Pausa");
		Roda("tick 1");
		Assert.Equal(Vector3.one, Escala("promptPause"));
		Assert.Equal(Vector3.one, Escala("frasePerdeu")); // behind: quitting now counts a loss
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Contains("no enabled script of Bola has Chute", Host.Run("tap Bola Chute"));

		Roda("key Escape");
		Roda("tick 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(Vector3.zero, Escala("promptPause"));
		Assert.True(jogo.enabled);

		Roda("key Escape");
		Roda("tick 1");
		Assert.Equal(Vector3.one, Escala("promptPause"));
		Roda("tap PauseNGUI Quit");
		Roda("tick 2.2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
		Assert.Equal("NENHUMA", P31Prefs.getString("CopaAtual"));
		Assert.Equal(1, OpcoesDeJogo.Instance.round);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AjudantesDaPartidaCameraTravadaSombraEstrelaTorcidaEViewport() {
		Jogo jogo = Partida("Chuva", "BRASIL", 1);
		Assert.Null(GameObject.Find("SegueBolaAndroid")); // only online matches draw the ball with it
		Assert.False(GameObject.Find("Torcida").GetComponent<Torcida>().enabled);
		Camera viewport = GameObject.Find("UIViewport").GetComponent<Camera>();
		Assert.True(viewport.rect.width > 0 && viewport.rect.height > 0, "the corners' rectangle");
		Assert.Equal(viewport.rect.height, viewport.orthographicSize);

		Transform cam = GameObject.Find("Main Camera").transform;
		Quaternion antes = cam.rotation;
		Roda("tap TravaCamera Trava");
		Roda("drag 30");
		Assert.Equal(antes, cam.rotation);
		Roda("tap TravaCamera Destrava");
		Roda("drag 30");
		Assert.NotEqual(antes, cam.rotation);

		Roda("tap Bola Chute");
		Roda("tick 0.5");
		Vector3 bola = jogo.transform.position, sombra = GameObject.Find("Sombra").transform.position;
		Assert.True(bola.z > 1f, "the ball has moved");
		Assert.Equal(new Vector3(bola.x, 0.01580084f, bola.z), sombra);

		Roda("tap estrela1 Gira");
		Roda("tick 2.5");
		Transform estrela = GameObject.Find("estrela1").transform;
		Assert.Equal(Vector3.one, estrela.localScale);
		Assert.Equal(300f, estrela.eulerAngles.z, 2);
		Assert.Empty(Engine.errors);
	}

	/// <summary>In an online match SegueBolaAndroid stays, hides the ball and draws it where the ball is.</summary>
	[Fact]
	public void SegueBolaAndroidDesenhaABolaNaPartidaOnline() {
		Host.Start("Menu");
		Roda("set Opcoes MULTIPLAYER true");
		Roda("load Dia");
		Roda("set Bola position 2,0.38,5");
		Roda("tick 0.1");
		GameObject segue = GameObject.Find("SegueBolaAndroid");
		Assert.NotNull(segue);
		Assert.False(GameObject.Find("Bola").renderer.enabled);
		Assert.Equal("bola1", segue.renderer.material.mainTexture.name);
		Assert.Equal(new Vector3(2, 0.38f, 5), segue.transform.position);
	}

	/// <summary>Extra time and continue cost coins; one coin short shows the prompt and nothing is bought.</summary>
	[Theory]
	[InlineData("UsaExtratime", "precoExtratime")]
	[InlineData("UsaContinue", "precoContinue")]
	public void SemMoedasTempoExtraEContinuarMostramOAviso(string botao, string preco) {
		Jogo jogo = Partida("Dia", "BRASIL", 2);
		Fim(0, 1);
		Roda("set UI_Root " + preco + " 101");
		Roda("tap GameplayNGUIControle " + botao);
		Roda("tick 5");
		Assert.Equal(Vector3.one, Escala("promptSemDinheiro"));
		Assert.Equal(Vector3.one, Escala("promptLose"));
		Assert.Equal(100, Salvo("moedas"));
		Assert.Equal("Dia", Application.loadedLevelName);
		Assert.Equal(1, jogo.acabou);
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
	}

	/// <summary>A price equal to the coins buys: extra time gives back the loss and 30 s of play; a
	/// second loss then buys the continue, which opens Copa.</summary>
	[Fact]
	public void TempoExtraReiniciaTrintaSegundosEContinuarCarregaACopa() {
		Jogo jogo = Partida("Noite", "EUROPA", 4);
		ES2.Save(250, "minisoccer.txt?tag=moedas");
		Fim(0, 1);
		Assert.Equal("0 X 1", Label("NGUIPlacarLose"));
		Roda("tap GameplayNGUIControle UsaExtratime");
		Roda("tick 1");
		Assert.Equal(150, Salvo("moedas"));
		Assert.Equal(0, P31Prefs.getInt("partidasPerdidas"));
		Assert.Equal("00:30", Label("NGUItempoJogo"));
		Assert.Equal(Vector3.zero, Escala("promptLose"));
		Assert.Equal(0, jogo.acabou);
		Roda("tick 5"); // the computer kicks and the clock runs again
		Assert.True(jogo.t < 30f, "the clock runs");

		Roda("set Bola t 0.1");
		Roda("tick 12");
		Assert.Equal(Vector3.one, Escala("promptLose"));
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
		Roda("tap GameplayNGUIControle UsaContinue");
		Roda("tick 5");
		Assert.Equal("Copa", Application.loadedLevelName);
		Assert.Equal(0, Salvo("moedas"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>A tie when time runs out is golden goal: no result screen, and the next goal wins.</summary>
	[Fact]
	public void EmpateNoFimDoTempoVaiAoGolDeOuro() {
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Roda("set Bola t 0.3");
		Roda("tap Bola Chute");
		Roda("tick 12");
		Assert.Equal("GG", Label("NGUItempoJogo"));
		Assert.Equal(1, jogo.goldenGoal);
		Assert.Equal(0, jogo.acabou);
		Assert.Equal(Vector3.zero, Escala("promptWin"));
		Assert.Equal(Vector3.zero, Escala("promptLose"));

		Roda("enter Bola Gol2");
		Roda("tick 12");
		Assert.Equal(1, jogo.acabou);
		Assert.Equal(Vector3.one, Escala("promptWin"));
		Assert.Equal("1 X 0", Label("NGUIPlacarWin"));
	}

	/// <summary>Leaving the match (the app closed, or the pause's Quit) counts a loss and clears the cup only when behind.</summary>
	[Theory]
	[InlineData("quit", 0, 1, 1, "NENHUMA")]
	[InlineData("quit", 1, 0, 0, "MUNDO")]
	[InlineData("tap PauseNGUI Quit", 2, 1, 0, "MUNDO")]
	public void SairPerdendoContaDerrotaEGanhandoNao(string saida, int golsP1, int golsP2, int perdidas, string copaAtual) {
		Partida("Dia", "MUNDO", 5);
		Roda("set Bola golsP1 " + golsP1);
		Roda("set Bola golsP2 " + golsP2);
		Roda(saida);
		Roda("tick 2.2");
		Assert.Equal(perdidas, P31Prefs.getInt("partidasPerdidas"));
		Assert.Equal(copaAtual, P31Prefs.getString("CopaAtual"));
	}

	/// <summary>An out (Fora) or a rest on the crowd restarts after 2 s from the nearer side line, z held within ±17.</summary>
	[Theory]
	[InlineData("Fora", "3.2,0.38,20", 11, 17)]
	[InlineData("Torcida", "-4,0.38,-25", -11, -17)]
	public void ForaRecomecaNaLateralMaisPerto(string onde, string saiu, float x, float z) {
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Roda("set Bola position " + saiu);
		Roda("enter Bola " + onde);
		Roda("tick 1.5");
		Assert.Equal(Vector3.one, Escala("NGUIfora"));
		Assert.Equal(0, jogo.iniciado);
		Roda("tick 1.5");
		Assert.Equal(new Vector3(x, 0.38f, z), jogo.transform.position);
		Assert.Equal(Vector3.zero, Escala("NGUIfora"));
		Assert.Equal(1, jogo.iniciado);
	}

	/// <summary>Each keeper follows the ball's x (within the goal) while it moves near its goal, and goes back to the middle at rest.</summary>
	[Fact]
	public void GoleirosSeguemABolaPertoDoGol() {
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Transform p1 = GameObject.Find("goleiroP1").transform, p2 = GameObject.Find("goleiroP2").transform;
		Roda("set Bola position 1.5,0.38,15");
		Roda("set Bola velocity 0,0,1");
		Roda("tick 0.3");
		Assert.True(p2.position.x > 0.5f, "the computer's keeper follows");
		Assert.Equal(0f, p1.position.x);

		Roda("set Bola position -5,0.38,-15");
		Roda("set Bola velocity 0,0,-1");
		Roda("tick 0.3");
		Assert.True(p1.position.x < -0.5f, "the player's keeper follows");
		Assert.True(p1.position.x >= -2.01f, "within the goal");

		Roda("tick 3");
		Assert.True(jogo.rigidbody.IsSleeping());
		Assert.Equal(0f, p1.position.x, 1);
		Assert.Equal(0f, p2.position.x, 1);
	}

	/// <summary>The clock stands while the ball rests; when the shot timer fills it kicks by itself and the clock runs.</summary>
	[Fact]
	public void RelogioParaComABolaParadaAteOChuteAutomatico() {
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Roda("tick 10");
		Assert.Equal(60f, jogo.t);
		Assert.Equal(0f, jogo.rigidbody.velocity.z);
		Roda("tick 5");
		Assert.True(jogo.t < 60f, "the clock runs with the ball");
	}

	/// <summary>In a tutorial match the controls wait behind the tutorial prompt until it is closed.</summary>
	[Fact]
	public void PartidaTutorialMostraOPromptEDepoisOsControles() {
		P31Prefs.setInt("tutorial", 1);
		Jogo jogo = Partida("Dia", "BRASIL", 1);
		Roda("tick 0.5");
		Assert.Equal(Vector3.one, Escala("promptTutorial"));
		Assert.Equal(Localization.Get("Tutorial3"), Label("FraseTutorial"));
		Assert.Equal(Vector3.zero, Escala("NGUIchute"));
		Roda("tick 15");
		Assert.Equal(60f, jogo.t); // the shot timer waits too

		Roda("tap Bola TerminaTutorial");
		Roda("tick 1");
		Assert.Equal(Vector3.one, Escala("NGUIchute"));
		Assert.Equal(Vector3.one, Escala("NGUItraco"));
		Assert.Equal(2, P31Prefs.getInt("tutorial")); // the match tutorial is over

		// After the computer's turn the controls come back; back in the menu, every button is usable.
		Roda("tap Bola Chute");
		Roda("tick 15");
		Assert.Equal(1, jogo.jogador);
		Assert.Equal(Vector3.one, Escala("NGUIchute"));
		Roda("load Menu");
		Roda("tick 1.5");
		foreach (string b in new[] { "MenuInicialBotao1", "MenuInicialBotao2", "MenuInicialBotao4", "MenuInicialBotaoConfig", "MenuInicialBotaoStats" })
			Assert.True(Colisor(b), b);
	}

	// ---- the player's side

	void Roda(string linha) { Host.Run(linha); }

	/// <summary>A cup in progress (saved as the Copa scene saves it), from the Menu to the kickoff of the
	/// round's match against PAULISTA, the opening fade over.</summary>
	Jogo Partida(string cena, string copa, int round) {
		P31Prefs.setString("CopaAtual", copa);
		P31Prefs.setInt("Round", round);
		Host.Start("Menu");
		Roda("set Opcoes TIMECPU PAULISTA");
		Roda("load " + cena);
		Roda("tick 2.5");
		return GameObject.Find("Bola").GetComponent<Jogo>();
	}

	/// <summary>The match ends golsP1 to golsP2: the player's kick runs the last tenth of a second out.</summary>
	void Fim(int golsP1, int golsP2) {
		Roda("set Bola golsP1 " + golsP1);
		Roda("set Bola golsP2 " + golsP2);
		Roda("set Bola t 0.1");
		Roda("tap Bola Chute");
		Roda("tick 8");
	}

	static string Label(string nome) { return GameObject.Find(nome).GetComponent<UILabel>().text; }
	static string Sprite(string nome) { return GameObject.Find(nome).GetComponent<UISprite>().spriteName; }
	static float Fill(string nome) { return GameObject.Find(nome).GetComponent<UISprite>().fillAmount; }
	static Vector3 Escala(string nome) { return GameObject.Find(nome).transform.localScale; }
	static bool Colisor(string nome) { return GameObject.Find(nome).GetComponent<Collider>().enabled; }
	static int Salvo(string tag) { return ES2.Load<int>("minisoccer.txt?tag=" + tag); }
}
