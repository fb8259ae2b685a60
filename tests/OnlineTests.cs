// Online play through the host: this host searches and plays with the game's own
// scripts while the test is the other phone over loopback. The test speaks the room stand-in's
// framing (a 4-byte little-endian length, then the bytes; the first frame is the hello "id\nname")
// and builds and reads the messages with the game's own UnitySerializer.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class OnlineTests : IDisposable {
	readonly string pasta = Path.Combine(Path.GetTempPath(), "online-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringBuilder saida = new StringBuilder();
	OutroTelefone outro;

	public OnlineTests() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", pasta);
		Environment.SetEnvironmentVariable("GPG_PLAYER_ID", "p1");
		Environment.SetEnvironmentVariable("GPG_PLAYER_NAME", "Ana");
		UnityEngine.Random.Seed(7);
	}

	public void Dispose() {
		if (outro != null) outro.Dispose();
		Engine.Reset();
		foreach (string v in new[] { "GAME_DATA_PATH", "GPG_PLAYER_ID", "GPG_PLAYER_NAME", "GPG_ROOM_PORT" })
			Environment.SetEnvironmentVariable(v, null);
		Directory.Delete(pasta, true);
	}

	/// <summary>The other phone joins in the search's last seconds: the search ends there, and the
	/// kickoff countdown runs past the 60 s mark to the field.</summary>
	[Fact]
	public void BuscaPagaApostaTrocaPerfisEContagemCarregaOCampoDoServer() {
		UnitySerializer perfil = Busca(56.5f);
		int sorteio = perfil.DeserializeInt();
		Assert.Equal(0, perfil.DeserializeInt()); // points
		Assert.Equal("CARIOCA", perfil.DeserializeString());
		for (int i = 0; i < 4; i++) Assert.Equal(0, perfil.DeserializeInt()); // skills
		Assert.Equal("Ana", perfil.DeserializeString());
		Assert.Equal("-", perfil.DeserializeString()); // no Facebook id
		string campo = perfil.DeserializeString();
		Assert.Equal(80, Salvo("moedas")); // 100 less the 20 coins stake

		// The other phone's profile: its draw is smaller, so this phone is server.
		outro.Envia(sorteio - 1, 350, "PAULISTA", 3, 0, 5, 1, "Beto", "-", OutroCampo(campo));
		Ate(() => Label("nomeGCP2") == "Beto", 2, "the opponent's name");
		Assert.True(OpcoesDeJogo.Instance.SERVER);
		Assert.Equal("7", Label("divisaoTextoOP"));
		Assert.Equal("TIME-PAULISTA", GameObject.Find("escudoTimeOP").GetComponent<UISprite>().spriteName);
		Color amarelo = new Color(1, 1, 0, 1);
		Assert.Equal(amarelo, Barra("S1B3P2"));
		Assert.NotEqual(amarelo, Barra("S1B4P2"));
		Assert.Equal(amarelo, Barra("S3B5P2"));
		Assert.NotEqual(amarelo, Barra("S2B1P2"));

		// Half a second, then 5 beeps a second apart: the server loads the field it chose.
		Roda("tick 5");
		Assert.DoesNotContain("scene " + campo + " loaded", saida.ToString());
		Ate(() => saida.ToString().Contains("scene " + campo + " loaded"), 1, "the field");
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PartidaOnlineTurnosGolEFimComPremioNosDoisLados() {
		JogoVS jogo = Partida(true);
		Assert.Equal(1, jogo.meuJogador);
		Assert.Equal(1, jogo.jogador);

		// This phone kicks: the other phone gets the kick's power and follows ball and camera.
		int antes = outro.Com("Jogo").Count;
		Roda("tap Bola Chute");
		Ate(() => outro.Com("Jogo").Count > antes + 10, 2, "the kicker's ball");
		Assert.Single(outro.Com("AdicionaFogo"));
		UnitySerializer jogoMsg = Depois(outro.Com("Jogo")[outro.Com("Jogo").Count - 1]);
		jogoMsg.DeserializeQuaternion(); jogoMsg.DeserializeVector3(); jogoMsg.DeserializeFloat(); jogoMsg.DeserializeFloat();
		Assert.True(jogoMsg.DeserializeVector3().z > 1f, "the ball sent runs toward Gol2");
		Roda("enter Bola Gol2");
		Assert.Equal(1, jogo.golsP1);
		Ate(() => outro.Com("Vira").Count == 1, 8, "the turn passing");
		Assert.Equal(2, jogo.jogador);

		// The other phone's turn: its kick, ball, camera and clock come by message; the clock runs out, then the turn back.
		outro.Envia("AdicionaFogo", "100");
		outro.Envia("Jogo", Quaternion.identity, new Vector3(1, 2.5f, -10), 42.5f, 0.3f, new Vector3(1, 0.38f, -4), Quaternion.identity);
		Ate(() => Label("NGUItempoJogo") == "00:42", 2, "the other's clock while its ball flies");
		outro.Envia("Jogo", Quaternion.identity, new Vector3(2, 2.5f, -12), 0f, 0.5f, new Vector3(2, 0.38f, -6), Quaternion.identity);
		Ate(() => jogo.transform.position == new Vector3(2, 0.38f, -6), 2, "the other's ball");
		Assert.Equal(new Vector3(2, 2.5f, -12), jogo.cam.position);
		Assert.Equal(0.5f, jogo.barraTempoChuteOP.fillAmount);
		Assert.Equal(0f, jogo.t);
		Roda("enter Bola Fora"); // the other's ball goes out: this phone puts it back too
		Roda("tick 2.1");
		outro.Envia("Vira");
		Ate(() => jogo.jogador == 1, 2, "the turn back");

		// Time is up: this phone's next kick, at full power with its fire, ends the match when the ball
		// stops, on both phones.
		jogo.forca = 150;
		Roda("tap Bola Chute");
		Ate(() => outro.Com("AdicionaFogo").Count == 2, 1, "the full-power kick");
		Ate(() => jogo.promptWin.transform.localScale == Vector3.one, 10, "the win screen");
		Assert.NotEmpty(outro.Com("Acabou"));
		Assert.Equal("1 X 0", jogo.NGUIPlacarWin.text);
		Assert.Equal(80 + 40, Salvo("moedas"));
		Assert.Equal(20, Salvo("pontos"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhasMP"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>The other's larger draw makes this phone the client: it loads the field received only when it is known.</summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ClienteCarregaOCampoRecebidoSoSeConhecido(bool conhecido) {
		UnitySerializer perfil = Busca();
		int sorteio = perfil.DeserializeInt();
		string campo = Campo(perfil);
		string enviado = conhecido ? OutroCampo(campo) : "Estadio";
		outro.Envia(sorteio + 1, 0, "PAULISTA", 0, 0, 0, 0, "Beto", "-", enviado);
		Ate(() => Application.loadedLevelName != "Menu", 7, "a field");
		Assert.False(OpcoesDeJogo.Instance.SERVER);
		Assert.Equal(conhecido ? enviado : campo, Application.loadedLevelName);
	}

	/// <summary>A loss takes ODpontosDerrota points, never below 0; leaving the app while behind counts as one.</summary>
	[Theory]
	[InlineData(5, false, 0)]
	[InlineData(30, true, 20)]
	public void DerrotaTiraPontosNuncaAbaixoDeZero(int antes, bool saiDoApp, int depois) {
		JogoVS jogo = Partida(false); // the other is player 1 and kicks first
		ES2.Save(antes, "minisoccer.txt?tag=pontos");
		outro.Envia("Jogo", Quaternion.identity, new Vector3(0, 2.5f, 12), 50f, 0.2f, new Vector3(0, 0.38f, 17.5f), Quaternion.identity);
		Ate(() => jogo.transform.position.z > 17f, 2, "the other's shot");
		Roda("enter Bola Gol2");
		Assert.Equal(1, jogo.golsP1);
		if (saiDoApp) {
			Roda("pause");
			Roda("resume");
			Ate(() => Application.loadedLevelName == "Menu", 1, "the menu");
		} else {
			outro.Envia("Acabou");
			Ate(() => jogo.promptLose.transform.localScale == Vector3.one, 4, "the lose screen");
		}
		Assert.Equal(depois, Salvo("pontos"));
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
		Assert.Equal(80, Salvo("moedas"));
	}

	[Fact]
	public void OutroQueSaiNaPartidaDaVitoriaAEste() {
		JogoVS jogo = Partida(true);
		outro.Dispose();
		Ate(() => jogo.acabou == 1, 2, "the disconnect");
		Assert.Equal(Vector3.one, jogo.NGUIHasLeft.transform.localScale);
		Ate(() => jogo.promptWin.transform.localScale == Vector3.one, 4, "the win screen");
		Assert.Equal(80 + 40, Salvo("moedas"));
		Assert.Equal(20, Salvo("pontos"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhasMP"));
	}

	/// <summary>Either phone leaving during the countdown stops it: the other's leaving shows the prompt
	/// (leaving the app then counts nothing), this phone's leaving the app after paying counts a lost
	/// match. The stake is not given back. A new search from the same menu pays and counts once more.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void QuemSaiNaContagemParaAContagem(bool esteSai) {
		int sorteio = Busca().DeserializeInt();
		outro.Envia(sorteio - 1, 0, "PAULISTA", 0, 0, 0, 0, "Beto", "-", "Dia");
		Roda("tick 1");
		Roda("tap AnimaPrompts TiraPrompt"); // the first run's tutorial prompt, closed
		if (esteSai) {
			Roda("pause");
			Ate(() => outro.saiu, 2, "this phone leaving the room"); // the other sees it leave
		} else {
			outro.Dispose();
			Ate(() => Escala("OponenteDesconectou") == Vector3.one, 2, "the prompt");
			Roda("pause");
		}
		Roda("tick 6");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Vector3.zero, Escala("Tutorial")); // no prompt named: none opens again
		Assert.Equal(esteSai ? 1 : 0, P31Prefs.getInt("partidasPerdidasMP"));
		Assert.Equal(80, Salvo("moedas"));

		Roda("resume");
		Busca();
		Roda("pause");
		Assert.Equal(esteSai ? 2 : 1, P31Prefs.getInt("partidasPerdidasMP"));
		Assert.Equal(60, Salvo("moedas"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BuscaSemNinguemOfereceRetryECancelarFechaASala() {
		int porta = PortaLivre();
		Environment.SetEnvironmentVariable("GPG_ROOM_PORT", porta.ToString());
		saida.Append(Host.Start("Menu"));
		Roda("tap ProcuraOD IniciaBuscaIOS");
		Assert.True(Atende(porta, true), "the search waits in the room");
		Roda("tick 59.5");
		Assert.Equal("1", Label("tempoBusca"));
		Assert.Equal(Vector3.one, GameObject.Find("promptBusca").transform.localScale);
		Roda("tick 1");
		Assert.Equal("0", Label("tempoBusca"));
		Assert.Equal(Vector3.one, GameObject.Find("promptRetry").transform.localScale);
		Assert.Equal(new Vector3(0, 0, 1), GameObject.Find("promptBusca").transform.localScale);
		Assert.False(Atende(porta, false), "the room is left after 60 s");

		Roda("tap CancelaBuscaOD Retry");
		Roda("tick 2.1");
		Assert.Equal("58", Label("tempoBusca"));
		Assert.Equal(Vector3.one, GameObject.Find("promptBusca").transform.localScale);
		Assert.True(Atende(porta, true), "the retry waits in the room again");

		Roda("tap CancelaBuscaOD CancelaBusca");
		Roda("tick 0.1");
		Assert.False(Atende(porta, false), "cancel leaves the room");
		Roda("tick 60");
		Assert.Equal("58", Label("tempoBusca"));
		Assert.Equal(100, Salvo("moedas"));
		Assert.Empty(Engine.errors);
	}

	// ---- the player's side: the host's commands

	void Roda(string linha) { saida.Append(Host.Run(linha)); }

	/// <summary>Runs frames of 0.02 s until the condition holds, giving the sockets a moment between frames.</summary>
	void Ate(Func<bool> condicao, float segundos, string oque) {
		for (int i = 0; i < segundos / 0.02f && !condicao(); i++) {
			Roda("tick 0.02");
			Thread.Sleep(2);
		}
		Assert.True(condicao(), "no " + oque + " within " + segundos + " s");
	}

	/// <summary>The player taps the online search; the other phone, already waiting in the room, takes the
	/// connection (after espera seconds of searching) and the profile this phone sends on joining
	/// (returned to read). A second search goes from the same menu, with a new other phone.</summary>
	UnitySerializer Busca(float espera = 0) {
		bool primeira = outro == null;
		if (!primeira) outro.Dispose();
		outro = new OutroTelefone();
		Environment.SetEnvironmentVariable("GPG_ROOM_PORT", outro.porta.ToString());
		if (primeira) saida.Append(Host.Start("Menu"));
		Roda("tap ProcuraOD IniciaBuscaIOS");
		if (espera > 0) Roda("tick " + espera.ToString(System.Globalization.CultureInfo.InvariantCulture));
		outro.Aceita();
		Ate(() => outro.Com("").Count == 1, 2, "profile");
		return new UnitySerializer(outro.Com("")[0]);
	}

	/// <summary>From the search to the kickoff: this phone is server (player 1) when the other's draw is smaller.</summary>
	JogoVS Partida(bool servidor) {
		int sorteio = Busca().DeserializeInt();
		outro.Envia(sorteio + (servidor ? -1 : 1), 350, "PAULISTA", 3, 0, 5, 1, "Beto", "-", "Dia");
		Ate(() => GameObject.Find("Bola") != null, 7, "the field");
		JogoVS jogo = GameObject.Find("Bola").GetComponent<JogoVS>();
		Ate(() => outro.Com("RecebeControleInicio").Count > 0, 1, "this phone ready");
		outro.Envia("RecebeControleInicio");
		Ate(() => jogo.iniciado == 1, 4, "the kickoff");
		return jogo;
	}

	/// <summary>The field at the end of a profile read past its draw.</summary>
	static string Campo(UnitySerializer perfil) {
		perfil.DeserializeInt(); perfil.DeserializeString();
		for (int i = 0; i < 4; i++) perfil.DeserializeInt();
		perfil.DeserializeString(); perfil.DeserializeString();
		return perfil.DeserializeString();
	}

	static string OutroCampo(string campo) { return campo == "Noite" ? "Chuva" : "Noite"; }
	static string Label(string nome) { return GameObject.Find(nome).GetComponent<UILabel>().text; }
	static Vector3 Escala(string nome) { return GameObject.Find(nome).transform.localScale; }
	static Color Barra(string nome) { return GameObject.Find(nome).GetComponent<UISprite>().color; }
	static int Salvo(string tag) { return ES2.Load<int>("minisoccer.txt?tag=" + tag); }

	/// <summary>A tagged message read past its tag.</summary>
	static UnitySerializer Depois(byte[] m) { UnitySerializer s = new UnitySerializer(m); s.DeserializeString(); return s; }

	static int PortaLivre() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	/// <summary>Whether this host waits in the room on the port, probed (hanging up at once) for up to a
	/// second until the answer expected comes.</summary>
	static bool Atende(int porta, bool esperado) {
		bool atende = !esperado;
		for (int i = 0; i < 20 && atende != esperado; i++) {
			try { using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, porta); atende = true; } }
			catch (SocketException) { atende = false; }
			if (atende != esperado) Thread.Sleep(50);
		}
		return atende;
	}

	/// <summary>The other phone: the first to ask for the room, so it listens; then the hellos and the messages.</summary>
	class OutroTelefone : IDisposable {
		readonly TcpListener escuta = new TcpListener(IPAddress.Loopback, 0);
		readonly ConcurrentQueue<byte[]> chegando = new ConcurrentQueue<byte[]>();
		readonly Dictionary<string, List<byte[]>> porTag = new Dictionary<string, List<byte[]>>();
		TcpClient conexao;
		NetworkStream rede;
		public readonly int porta;
		public volatile bool saiu; // this host left the room

		public OutroTelefone() {
			escuta.Start();
			porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
		}

		public void Aceita() {
			var aceito = escuta.AcceptTcpClientAsync();
			Assert.True(aceito.Wait(3000), "this host never joined the room");
			conexao = aceito.Result;
			rede = conexao.GetStream();
			rede.ReadTimeout = 3000;
			Escreve(Encoding.UTF8.GetBytes("p2\nBeto"));
			Le(); // this host's hello
			rede.ReadTimeout = Timeout.Infinite;
			new Thread(() => { try { while (true) chegando.Enqueue(Le()); } catch (Exception) { saiu = true; } }) { IsBackground = true }.Start();
		}

		byte[] Le() {
			byte[] cabeca = new byte[4];
			rede.ReadExactly(cabeca);
			byte[] m = new byte[BinaryPrimitives.ReadInt32LittleEndian(cabeca)];
			rede.ReadExactly(m);
			return m;
		}

		void Escreve(byte[] m) {
			byte[] quadro = new byte[4 + m.Length];
			BinaryPrimitives.WriteInt32LittleEndian(quadro, m.Length);
			m.CopyTo(quadro, 4);
			rede.Write(quadro, 0, quadro.Length);
		}

		/// <summary>A message of these values in order, packed by the game's UnitySerializer.</summary>
		public void Envia(params object[] valores) {
			UnitySerializer s = new UnitySerializer();
			foreach (object v in valores) {
				switch (v) {
					case int i: s.Serialize(i); break;
					case float f: s.Serialize(f); break;
					case Vector3 p: s.Serialize(p); break;
					case Quaternion q: s.Serialize(q); break;
					default: s.Serialize((string)v); break;
				}
			}
			Escreve(s.ByteArray);
		}

		/// <summary>The messages received so far with that leading tag ("" for the untagged profile), oldest first.</summary>
		public List<byte[]> Com(string tag) {
			byte[] m;
			while (chegando.TryDequeue(out m)) {
				string t;
				try { t = new UnitySerializer(m).DeserializeString(); } catch (InvalidDataException) { t = ""; }
				if (!porTag.ContainsKey(t)) porTag[t] = new List<byte[]>();
				porTag[t].Add(m);
			}
			return porTag.TryGetValue(tag, out List<byte[]> lista) ? lista : new List<byte[]>();
		}

		public void Dispose() {
			escuta.Stop();
			if (conexao != null) conexao.Dispose();
		}
	}
}
