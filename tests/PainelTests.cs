// The menu panels through the host (stats, online division, the gold and
// upgrade panels, Facebook, ads, inviting a friend, the opponent who left), then the rules they rest
// on: the division from points, the rank's ending, achievements and bonuses given once, the ads'
// branches and the realtime messages' UnitySerializer.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class PainelTests : IDisposable {
	readonly string pasta = Path.Combine(Path.GetTempPath(), "painel-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringBuilder saida = new StringBuilder();

	public PainelTests() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", pasta);
	}

	public void Dispose() {
		Engine.Reset();
		foreach (string v in new[] { "GAME_DATA_PATH", "GPG_PLAYER_ID", "GPG_PLAYER_NAME", "GPG_ROOM_PORT", "FACEBOOK_USER_ID" })
			Environment.SetEnvironmentVariable(v, null);
		if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
	}

	[Fact]
	public void EstatisticasMostramTotaisSeloERankingDoLeaderboard() {
		Conecta("p1", "Ana");
		Comeca(350);
		P31Prefs.setInt("partidasGanhasMP", 3);
		Placar(1, 350); // one player above
		Troca("MenuStats");
		Roda("tick 0.8");
		Assert.Equal("2nd", Label("WorldRanking"));
		Assert.Equal("350", Label("TotalPoints"));
		Assert.Equal("7", Label("HigherDivision"));
		Assert.Equal("3", Label("MPVictories"));
		Assert.Equal("7", Label("MenuStatsSeloNumero"));
		Assert.Equal(Azul, GameObject.Find("MenuStatsSeloCor").GetComponent<UISprite>().color);
		Assert.Equal(Vector3.one, Escala("MenuStatsTextos"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DivisaoOnlineMostraTimeSeloFaixaPromocaoConquistaPlacarEFoto() {
		Conecta("p1", "Ana");
		Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "u1");
		Comeca(350, () => P31Prefs.setInt("tutorial", 2));
		Roda("tick 1");
		Roda("tap MenuInicialConectaFacebook Conecta");
		Roda("tick 0.2");
		Troca("MenuOnlineDivision");
		Roda("tick 1.5");
		Assert.Equal("TIME-CARIOCA", GameObject.Find("MenuDivisionEscudo").GetComponent<UISprite>().spriteName);
		Assert.Equal("CARIOCA", OpcoesDeJogo.Instance.TIMEP1);
		Assert.Equal("7", Label("MenuDisivionSeloNumero"));
		Assert.Equal(Azul, GameObject.Find("MenuDisivionSeloCor").GetComponent<UISprite>().color);
		Assert.Equal(new Vector3(-3 - 350 * 4.78f, 0, 1), GameObject.Find("MenuDisivionDivisoes").transform.localPosition);
		Assert.Equal(1, GameObject.Find("particulas").GetComponent<ParticleEmitter>().bursts);
		Assert.Equal(7, P31Prefs.getInt("DivisaoAtual"));
		Assert.Equal(3, P31Prefs.getInt("tutorial"));
		Assert.Contains("Play Games: unlock achievement YOUR_ACHIEVEMENT_ID_DIVISION_7", saida.ToString());
		Assert.Contains("Play Games: submit score 350 to YOUR_LEADERBOARD_ID", saida.ToString());
		Assert.Equal("350", Label("AtualizaPontos"));
		Assert.Equal("Ana", Label("AtualizaNomeGC"));
		Assert.Equal("u1", GameObject.Find("fotoFacebook").GetComponent<UITexture>().mainTexture.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PaineisDeOuroEUpgradesCrescemESaem() {
		saida.Append(Host.Start("Menu"));
		Roda("tick 1");
		Assert.Contains("Ads: fetch rewarded ad", Troca("MenuFreeGold"));
		Assert.Equal(Vector3.zero, Escala("MenuFreeGoldBotao1"));
		Roda("tick 1");
		Assert.Equal(Vector3.one, Escala("MenuFreeGoldBotao1"));
		Assert.Equal(Vector3.one, Escala("MenuFreeGoldBarra"));
		Troca("MenuMoreGold");
		Roda("tick 1");
		Assert.Equal(new Vector3(0, 0, 1), Escala("MenuFreeGoldBotao1"));
		Assert.Equal(new Vector3(0, 1, 1), Escala("MenuFreeGoldBarra"));
		Assert.Equal(Vector3.one, Escala("MenuMoreGoldBotao4"));
		Assert.Equal(Vector3.one, Escala("MenuMoreGoldFreeGold"));
		Troca("MenuUpgrades");
		Roda("tick 1");
		Assert.Equal(new Vector3(0, 0, 1), Escala("MenuMoreGoldBotao4"));
		Assert.Equal(Vector3.one, Escala("MenuUpgradesFreeGold"));
		Troca("MenuInicial");
		Roda("tick 1");
		Assert.Equal(new Vector3(0, 0, 1), Escala("MenuUpgradesFreeGold"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FacebookIniciaConectaDaBonusESalvaIdECompartilhaOPrint() {
		Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "u1");
		saida.Append(Host.Start("Menu"));
		Assert.Contains("Facebook: init", saida.ToString());
		Assert.Equal(Vector3.zero, Escala("CompartilhaFacebook")); // no session: no share button
		Roda("load Copa"); // the usual path: to a match and back; only this Menu's buttons answer
		Roda("load Menu");
		Roda("tick 1");
		Roda("tap MenuInicialConectaFacebook Conecta");
		Roda("tick 0.5");
		Assert.Equal("170", Label("AtualizaMoedas"));
		Assert.Equal(170, Salvo("moedas"));
		Assert.Equal(1, P31Prefs.getInt("pinn01"));
		Assert.Equal("1", Label("MenuInicialTextoNotif"));
		Assert.Equal(Vector3.one, Escala("MenuInicialNotificacoes"));
		Assert.Equal("u1", PlayerPrefs.GetString("IdFace"));
		Assert.Equal(Vector3.zero, Escala("MenuInicialConectaFacebook"));
		Assert.False(GameObject.Find("ConectaFacebookConfig").GetComponent<UIButton>().isEnabled);
		Assert.False(GameObject.Find("ConectaFacebookFreeGold").GetComponent<UIButton>().isEnabled);

		// A later launch with the session open shows the share button: it hides, captures and posts.
		saida.Append(Host.Start("Menu"));
		Assert.Equal(Vector3.one, Escala("CompartilhaFacebook"));
		Roda("tap CompartilhaFacebook Compartilha");
		Roda("tick 0.2");
		Assert.Contains("Facebook: post image", saida.ToString());
		Assert.Equal(Vector3.zero, Escala("CompartilhaFacebook"));
		string print = Assert.Single(Directory.GetFiles(pasta, "Screenshot.png*"));
		Assert.Contains("post1=" + new FileInfo(print).Length + " bytes", File.ReadAllText(Path.Combine(pasta, "Facebook.txt")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AnunciosIniciamEPlayESaveFicamTravadosAteOAnuncio() {
		saida.Append(Host.Start("Menu"));
		Assert.Contains("Ads: start", saida.ToString());
		P31Prefs.setInt("Ads", 2);
		PlayerPrefs.SetInt("Som", 1);
		saida.Append(Host.Start("Copa"));
		Assert.Equal(3, P31Prefs.getInt("Ads"));
		Assert.False(Colisor("botaoPlay"));
		Assert.False(Colisor("botaoSave"));
		Assert.Contains("not taken", Host.Run("tap botaoPlay OnClick"));
		Roda("set Opcoes MostraAds true");
		Roda("tick 0.9");
		Assert.False(Colisor("botaoPlay"));
		for (int i = 0; i < 10 && !saida.ToString().Contains("Ads: show interstitial"); i++) Roda("tick 0.02");
		Assert.Contains("Ads: show interstitial", saida.ToString());
		Assert.True(Colisor("botaoPlay"));
		Assert.True(Colisor("botaoSave"));
		Roda("tick 0.02");
		Assert.Equal(0f, AudioListener.volume); // muted while the ad shows
		Roda("tick 0.02");
		Assert.Equal(1f, AudioListener.volume); // back when it hides, as sounds are on (Som 1)
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ConvidarAmigoPedePlayGamesOuAbreOSeletor(bool conectado) {
		if (conectado) {
			Conecta("p1", "Ana");
			Environment.SetEnvironmentVariable("GPG_ROOM_PORT", PortaLivre().ToString());
		}
		saida.Append(Host.Start("Menu"));
		Roda("tap ConvidaAmigoVS Convida");
		Roda("tick 1");
		Assert.Equal(conectado ? Vector3.zero : Vector3.one, Escala("ConectarGC"));
		Assert.Equal(conectado, saida.ToString().Contains("Play Games: player selector"));
		Assert.Equal(conectado, OpcoesDeJogo.Instance.CHALLENGE);
		Assert.Equal(conectado ? Vector3.zero : Vector3.one, Escala("teamSelect"));
		Assert.Equal(!conectado, Colisor("botaoTeamSelect"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OponenteDesconectouMostraOPromptPeloPromptMenu() {
		saida.Append(Host.Start("Menu"));
		Roda("tick 1");
		Roda("tap OponenteDesconectou Desconectou");
		Roda("tick 1");
		Assert.Equal("PromptMenu", ControlaMenus.Instance.menuAtual);
		Assert.Equal(Vector3.one, Escala("OponenteDesconectou"));
		Assert.Equal(Vector3.one, Escala("lente"));
		Assert.Equal(new Vector3(0, 0, 1), Escala("MenuInicialBotao1")); // the main menu went out
		Assert.Empty(Engine.errors);
	}

	// ---- the rules the panels rest on

	/// <summary>10 less a division per 100 points, never below 1; the best (lowest) is kept as MaiorDivisao.</summary>
	[Theory]
	[InlineData(99, 10, 10, 10)]
	[InlineData(100, 10, 9, 9)]
	[InlineData(350, 5, 7, 5)]
	[InlineData(950, 5, 1, 1)]
	[InlineData(5000, 1, 1, 1)]
	public void DivisaoVemDosPontosEMaiorDivisaoSoQuandoMelhor(int pontos, int maiorAntes, int divisao, int maiorDepois) {
		Comeca(pontos, () => P31Prefs.setInt("MaiorDivisao", maiorAntes));
		Assert.Equal(divisao, OpcoesDeJogo.Instance.divisao);
		Assert.Equal(pontos.ToString(), Label("AtualizaPontos"));
		Assert.Equal(divisao.ToString(), Label("textoDivisao"));
		Assert.Equal(maiorDepois, P31Prefs.getInt("MaiorDivisao"));
	}

	/// <summary>1st, 2nd and 3rd; every other rank ends in "th" (21th); signed out shows "-".</summary>
	[Theory]
	[InlineData(true, 0, "1st")]
	[InlineData(true, 2, "3rd")]
	[InlineData(true, 3, "4th")]
	[InlineData(true, 20, "21th")]
	[InlineData(false, 2, "-")]
	public void RankingTerminaPelaRegraDoJogo(bool conectado, int acima, string esperado) {
		if (conectado) Conecta("p1", "Ana");
		Comeca(350);
		Placar(acima, 350);
		Troca("MenuStats");
		Roda("tick 0.5");
		Assert.Equal(esperado, Label("WorldRanking"));
	}

	/// <summary>Each division achievement is marked once, signed in or not (unlocked on Play Games only
	/// when signed in); the promotion's particles play once.</summary>
	[Theory]
	[InlineData(350, "pinn13", "DIVISION_7", true)]
	[InlineData(750, "pinn14", "DIVISION_3", true)]
	[InlineData(950, "pinn15", "DIVISION_1", true)]
	[InlineData(350, "pinn13", "DIVISION_7", false)]
	public void ConquistaDeDivisaoUmaVez(int pontos, string pinn, string conquista, bool conectado) {
		if (conectado) Conecta("p1", "Ana");
		Comeca(pontos);
		Troca("MenuOnlineDivision");
		Roda("tick 1");
		Assert.Equal(1, GameObject.Find("particulas").GetComponent<ParticleEmitter>().bursts);
		saida.Append(Host.Start("Menu"));
		Troca("MenuOnlineDivision");
		Roda("tick 1");
		Assert.Equal(0, GameObject.Find("particulas").GetComponent<ParticleEmitter>().bursts);
		Assert.Equal(1, P31Prefs.getInt(pinn));
		Assert.Equal(1, P31Prefs.getInt("qtdAchievements"));
		Assert.Equal(conectado ? 1 : 0, Vezes("unlock achievement YOUR_ACHIEVEMENT_ID_DIVISION"));
		Assert.Equal(conectado ? 1 : 0, Vezes("unlock achievement YOUR_ACHIEVEMENT_ID_" + conquista));
	}

	/// <summary>Another Facebook login later gives no more coins nor pinn01, and keeps the first IdFace.</summary>
	[Fact]
	public void FacebookDaMoedasEConquistaUmaVez() {
		Conecta("p1", "Ana");
		foreach (string usuario in new[] { "u1", "u2" }) {
			Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", usuario);
			saida.Append(Host.Start("Menu"));
			Roda("tick 1");
			Roda("tap MenuInicialConectaFacebook Conecta");
			Roda("tick 0.2");
		}
		Assert.Equal("170", Label("AtualizaMoedas"));
		Assert.Equal(170, Salvo("moedas"));
		Assert.Equal(1, P31Prefs.getInt("qtdAchievements"));
		Assert.Equal(1, Vezes("unlock achievement ACHIEVEMENT_ID_PLACEHOLDER"));
		Assert.Equal("u1", PlayerPrefs.GetString("IdFace"));
	}

	/// <summary>The first two visits and a purchase ("compra", set here by the test) open the buttons at
	/// once with no ad; without MostraAds they open after the second's wait, with no ad.</summary>
	[Theory]
	[InlineData(0, false, true, false)]
	[InlineData(2, true, true, false)]
	[InlineData(5, false, false, true)]
	public void AnuncioSoComVisitasMostraAdsESemCompra(int visitas, bool compra, bool mostraAds, bool travado) {
		P31Prefs.setInt("Ads", visitas);
		if (compra) P31Prefs.setInt("compra", 1);
		saida.Append(Host.Start("Copa"));
		Assert.Equal(!travado, Colisor("botaoPlay"));
		Assert.Equal(!travado, Colisor("botaoSave"));
		Roda("set Opcoes MostraAds " + mostraAds);
		Roda("tick 1.1");
		Assert.True(Colisor("botaoPlay"));
		Assert.True(Colisor("botaoSave"));
		Assert.DoesNotContain("Ads: show interstitial", saida.ToString());
		Assert.Equal(!compra, saida.ToString().Contains("Ads: fetch rewarded ad"));
	}

	/// <summary>The game's own UnitySerializer: every type back in order; another type or past the end fails.</summary>
	[Fact]
	public void UnitySerializerDevolveCadaTipoEmOrdem() {
		UnitySerializer escrito = new UnitySerializer();
		escrito.Serialize("Ana");
		escrito.Serialize(-7);
		escrito.Serialize(2.5f);
		escrito.Serialize(new Vector3(1, -2, 3.5f));
		escrito.Serialize(Quaternion.Euler(10, 20, 30));
		UnitySerializer lido = new UnitySerializer(escrito.ByteArray);
		Assert.Equal("Ana", lido.DeserializeString());
		Assert.Equal(-7, lido.DeserializeInt());
		Assert.Equal(2.5f, lido.DeserializeFloat());
		Assert.Equal(new Vector3(1, -2, 3.5f), lido.DeserializeVector3());
		Assert.Equal(Quaternion.Euler(10, 20, 30), lido.DeserializeQuaternion());
		Assert.Throws<EndOfStreamException>(() => lido.DeserializeInt());
		Assert.Throws<InvalidDataException>(() => new UnitySerializer(escrito.ByteArray).DeserializeInt());
	}

	// ---- helpers

	static readonly Color Azul = new Color(0.1f, 0.3f, 0.9f); // division 7's colour

	void Roda(string linha) { saida.Append(Host.Run(linha)); }

	/// <summary>The menu switch to that panel; returns what the switch printed.</summary>
	string Troca(string painel) {
		Roda("set ControlaMenus menuNovo " + painel);
		string s = Host.Run("tap ControlaMenus TrocaMenus");
		saida.Append(s);
		return s;
	}

	static void Conecta(string id, string nome) {
		Environment.SetEnvironmentVariable("GPG_PLAYER_ID", id);
		Environment.SetEnvironmentVariable("GPG_PLAYER_NAME", nome);
	}

	/// <summary>A player with these points: a first launch writes the starting save, then the points
	/// (and what else is given) are saved and the menu opens again.</summary>
	void Comeca(int pontos, Action antes = null) {
		Host.Start("Menu");
		ES2.Save(pontos, "minisoccer.txt?tag=pontos");
		if (antes != null) antes();
		saida.Clear();
		saida.Append(Host.Start("Menu"));
	}

	/// <summary>The leaderboard: this player with their points and others above.</summary>
	void Placar(int acima, int pontos) {
		string[] linhas = Enumerable.Range(1, acima).Select(i => "YOUR_LEADERBOARD_ID outro" + i + "=" + (pontos + i))
			.Append("YOUR_LEADERBOARD_ID p1=" + pontos).ToArray();
		File.WriteAllLines(Path.Combine(pasta, "PlayGamesScores.txt"), linhas);
	}

	int Vezes(string texto) {
		string s = saida.ToString();
		int n = 0;
		for (int i = s.IndexOf(texto); i >= 0; i = s.IndexOf(texto, i + 1)) n++;
		return n;
	}

	static string Label(string nome) { return GameObject.Find(nome).GetComponent<UILabel>().text; }
	static Vector3 Escala(string nome) { return GameObject.Find(nome).transform.localScale; }
	static bool Colisor(string nome) { return GameObject.Find(nome).GetComponent<Collider>().enabled; }
	static int Salvo(string tag) { return ES2.Load<int>("minisoccer.txt?tag=" + tag); }

	static int PortaLivre() {
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}
}
