// The Menu scene through the host: the main menu, the menu switch, settings, the cups
// and cup panels, the team, ball and skill shops; then the rules they rest on (the starting save
// of a new player, a cup already in progress, the ad after a match and the "compra" check).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : IDisposable {
	readonly string pasta = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid().ToString("N"));

	public MenuTests() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", pasta);
		Directory.CreateDirectory(pasta);
	}

	public void Dispose() {
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Directory.Delete(pasta, true);
	}

	/// <summary>A player with a save: the starting save's tags with these ones ("tag=value") changed or added.</summary>
	void Save(params string[] tags) {
		Dictionary<string, string> save = new Dictionary<string, string> {
			{ "moedas", "100" }, { "pontos", "0" }, { "skill1", "0" }, { "skill2", "0" }, { "skill3", "0" }, { "skill4", "0" },
			{ "contagemBolas", "1" }, { "bola1", "1" }, { "bolaEmUso", "1" }, { "contagemTimes", "9" }, { "timeEmUso", "1" },
		};
		string[] times = { "CARIOCA", "PAULISTA", "MINEIRO", "GAUCHO", "BAIANO", "PARANAENSE", "PERNAMBUCANO", "CEARENSE", "GOIANO" };
		for (int i = 0; i < times.Length; i++) save["time" + (i + 1)] = times[i];
		foreach (string t in tags) save[t.Split('=')[0]] = t.Split('=')[1];
		File.WriteAllLines(Path.Combine(pasta, "minisoccer.txt"), save.Select(kv => kv.Key + "=" + kv.Value));
	}

	void Prefs(string arquivo, params string[] linhas) { File.WriteAllLines(Path.Combine(pasta, arquivo), linhas); }

	/// <summary>Opens the Menu scene and runs the commands; returns all that was printed.</summary>
	static string Menu(params string[] comandos) {
		string saida = Host.Start("Menu");
		foreach (string c in comandos) saida += Host.Run(c);
		return saida;
	}

	/// <summary>What a panel's button does: ControlaMenus switches to the panel; a second later the tweens are over.</summary>
	static string Troca(string painel) {
		return Host.Run("set ControlaMenus menuNovo " + painel) + Host.Run("tap ControlaMenus TrocaMenus") + Host.Run("tick 1");
	}

	static GameObject Obj(string nome) { return GameObject.Find(nome); }
	static Vector3 Escala(string nome) { return Obj(nome).transform.localScale; }
	static string Texto(string nome) { return Obj(nome).GetComponent<UILabel>().text; }
	static bool Colisor(string nome) { return Obj(nome).GetComponent<Collider>().enabled; }
	static readonly Color amarelo = new Color(1, 1, 0, 1);

	[Fact]
	public void MenuInicialPrimeiraVezMostraMoedasETutorialSoComBotao2() {
		Menu("tick 1.5");
		Assert.Equal("100", Texto("AtualizaMoedas"));
		Assert.True(OpcoesDeJogo.Instance.CPU);
		Assert.Equal(Vector3.one, Escala("MenuInicialBarra"));
		Assert.Equal(Vector3.one, Escala("MenuInicialBotao2"));
		Assert.Equal(Localization.Get("Tutorial1"), Texto("FraseTutorial"));
		Assert.Equal(Vector3.one, Escala("MaoTutorial0"));
		Assert.Equal(Vector3.one, Escala("Tutorial"));
		Assert.Equal(Vector3.zero, Escala("lente")); // a tutorial prompt leaves the lens out
		Assert.True(Colisor("MenuInicialBotao2"));
		foreach (string b in new[] { "MenuInicialBotao1", "MenuInicialBotao4", "MenuInicialBotaoConfig", "MenuInicialBotaoStats" })
			Assert.False(Colisor(b), b);
		Assert.Contains("not taken", Host.Run("tap MenuInicialBotao1 OnClick"));
		Assert.Equal(Vector3.one, Escala("CadeadoOD"));
		Assert.Equal(Vector3.zero, Escala("MenuInicialNotificacoes"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>After two wins: the padlock goes, the badge counts the achievements, stage 2 of the tutorial
	/// leaves only button 1; AtualizaAchievements shows a new count.</summary>
	[Fact]
	public void MenuInicialDepoisDeDuasVitoriasTutorial2CadeadoEBadge() {
		Prefs("P31Prefs.txt", "partidasGanhas=2", "tutorial=2", "qtdAchievements=3");
		Menu("tick 1.5");
		Assert.Equal(Vector3.zero, Escala("CadeadoOD"));
		Assert.Equal("3", Texto("MenuInicialTextoNotif"));
		Assert.Equal(Localization.Get("Tutorial5"), Texto("FraseTutorial"));
		Assert.Equal(Vector3.zero, Escala("MaoTutorial0"));
		Assert.True(Colisor("MenuInicialBotao1"));
		Assert.False(Colisor("MenuInicialBotao2"));

		P31Prefs.setInt("qtdAchievements", 4);
		Host.Run("tap MenuInicial AtualizaAchievements");
		Host.Run("tick 0.5");
		Assert.Equal("4", Texto("MenuInicialTextoNotif"));
		Assert.Equal(Vector3.one, Escala("MenuInicialNotificacoes"));
	}

	/// <summary>Back from a match (MostraAds): an interstitial after a second once visits ("Ads") pass 2, never
	/// when "compra" is set; the match mode is back to the CPU.</summary>
	[Theory]
	[InlineData(3, false, true)]
	[InlineData(2, false, false)]
	[InlineData(3, true, false)]
	public void VoltaDaPartidaMostraInterstitialSoSemCompra(int ads, bool compra, bool mostra) {
		Prefs("P31Prefs.txt", "tutorial=3", "Ads=" + ads);
		if (compra) P31Prefs.setInt("compra", 1);
		Menu("set Opcoes MostraAds true", "set Opcoes MULTIPLAYER true", "set Opcoes CPU false");
		string saida = Host.Run("load Menu") + Host.Run("tick 1.2");
		Assert.Contains("scene Menu loaded", saida);
		Assert.Equal(mostra, saida.Contains("Ads: show interstitial"));
		Assert.False(OpcoesDeJogo.Instance.MostraAds);
		Assert.True(OpcoesDeJogo.Instance.CPU);
		Assert.False(OpcoesDeJogo.Instance.MULTIPLAYER);
		Assert.Empty(Engine.errors);
	}

	/// <summary>Every panel in turn (and the prompt panel): the shown one shrinks out, the named one grows in.</summary>
	[Fact]
	public void TrocaMenusTiraOPainelMostradoEPoeONovo() {
		Prefs("P31Prefs.txt", "tutorial=3");
		string[][] paineis = {
			new[] { "MenuConfig", "MenuConfigBarra" }, new[] { "MenuCopas", "MenuCopasBarra" },
			new[] { "MenuCopaBrasil", "MenuCopaBRALinha1" }, new[] { "MenuCopaEuropa", "MenuCopaEUROLinha1" },
			new[] { "MenuCopaMundo", "MenuCopaMNDLinha1" }, new[] { "MenuCompraBrasil", "MenuCompraBRALinha1" },
			new[] { "MenuCompraEuropa", "MenuCompraEUROLinha1" }, new[] { "MenuCompraMundo", "MenuCompraMNDLinha1" },
			new[] { "MenuBolas", "MenuBolasBarra" }, new[] { "MenuSkills", "MenuSkillTitulo" },
			new[] { "MenuStats", "MenuStatsBarra" }, new[] { "MenuOnlineDivision", "MenuDisivionBarra" },
			new[] { "MenuFreeGold", "MenuFreeGoldBarra" }, new[] { "MenuMoreGold", "MenuMoreGoldBarra" },
			new[] { "MenuUpgrades", "MenuUpgradesBarra" }, new[] { "PromptMenu", "ConectarGC" },
			new[] { "MenuInicial", "MenuInicialBarra" },
		};
		Menu("tick 1", "set AnimaPrompts qualPrompt ConectarGC");
		string anterior = "MenuInicialBarra";
		foreach (string[] p in paineis) {
			Assert.Equal(Vector3.one, Escala(anterior));
			Troca(p[0]);
			Assert.True(Escala(anterior).x == 0, p[0] + ": " + anterior + " shrinks");
			Assert.True(Escala(p[1]) == Vector3.one, p[0] + ": " + p[1] + " grows");
			Assert.Equal(p[0], ControlaMenus.Instance.menuAtual);
			anterior = p[1];
		}
		Assert.Empty(Engine.errors);
	}

	/// <summary>A new player starts with sound on; a player who turned it off sees it off.</summary>
	[Theory]
	[InlineData(null, "SoundsOn")]
	[InlineData("0", "SoundsOff")]
	public void ConfigMostraSomLigadoSoComSom1(string som, string chave) {
		if (som != null) {
			Save();
			Prefs("PlayerPrefs.txt", "Som=" + som);
		}
		Menu();
		Troca("MenuConfig");
		Assert.Equal(Localization.Get(chave), Texto("MenuConfigTexto2"));
		Assert.Equal(Vector3.one, Escala("MenuConfigTexto2"));
	}

	[Fact]
	public void CopasMostraBadgeDaCopaEmAndamentoComARodada() {
		Prefs("P31Prefs.txt", "tutorial=1", "CopaAtual=EUROPA", "Round=4");
		Save();
		Menu();
		Troca("MenuCopas");
		Assert.Equal(Vector3.one, Escala("notifEuropa"));
		Assert.Equal("4", Texto("roundEuropa"));
		Assert.Equal(Vector3.zero, Escala("notifBrasil"));
		Assert.Equal(Vector3.zero, Escala("notifMundo"));
		Assert.True(Colisor("MenuCopasBotao2"));
		Assert.Equal(Vector3.one, Escala("MenuCopasBack"));
		Assert.Equal(0, Escala("MaoTutorial").x);
	}

	/// <summary>First run: only cup 1 takes taps, no back button, and the hand pulses between 1 and 1.2.</summary>
	[Fact]
	public void CopasPrimeiraVezSoCopa1EMaoPulsando() {
		Menu("tick 1");
		Troca("MenuCopas");
		Assert.True(Colisor("MenuCopasBotao1"));
		Assert.False(Colisor("MenuCopasBotao2"));
		Assert.False(Colisor("MenuCopasBotao3"));
		Assert.Equal(Vector3.zero, Escala("MenuCopasBack"));
		float a = Escala("MaoTutorial").x;
		Host.Run("tick 0.5");
		float b = Escala("MaoTutorial").x;
		Host.Run("tick 0.7");
		float c = Escala("MaoTutorial").x;
		Assert.True(a > 1 && b > a && c < b && c > 1, a + " " + b + " " + c);
	}

	[Fact]
	public void CopaBrasilLiberaOsTimesCompradosAlemDosNove() {
		Prefs("P31Prefs.txt", "tutorial=1");
		Save("contagemTimes=10", "time10=ARGENTINA");
		Menu();
		Troca("MenuCopaBrasil");
		Assert.Equal("BRASIL", OpcoesDeJogo.Instance.qualCopa);
		Assert.Equal(1, Obj("ARGENTINATOUR").GetComponent<EscolheTime>().usar);
		Assert.False(Obj("ARGENTINATOUR/Cadeado").GetComponent<UISprite>().enabled);
		Assert.Equal(0, Obj("ALEMANHATOUR").GetComponent<EscolheTime>().usar);
		Assert.True(Obj("ALEMANHATOUR/Cadeado").GetComponent<UISprite>().enabled);
		Assert.Equal(Vector3.one, Escala("MenuCopaBRABack"));
		Assert.Equal(Vector3.zero, Escala("Tutorial"));

		// A padlocked tile does nothing; a usable one starts the cup with its team and opens Copa.
		Assert.DoesNotContain("scene", Host.Run("tap ALEMANHATOUR OnClick") + Host.Run("tick 0.1"));
		Assert.False(P31Prefs.hasKey("CopaAtual"));
		Assert.Contains("scene Copa loaded", Host.Run("tap ARGENTINATOUR OnClick") + Host.Run("tick 0.1"));
		Assert.Equal(10, ES2.Load<int>("minisoccer.txt?tag=timeEmUso"));
		Assert.Equal("ARGENTINA", OpcoesDeJogo.Instance.TIMEP1);
		Assert.Equal("BRASIL", P31Prefs.getString("CopaAtual"));
		Assert.Equal(1, P31Prefs.getInt("Round"));
		Assert.Equal(1, P31Prefs.getInt("tutorial"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>The first run shows the cup tutorial prompt and no back button; choosing a starting team
	/// ends the menu tutorial (stage 1).</summary>
	[Fact]
	public void CopaPrimeiraVezMostraPromptTutorialEOTimeEscolhidoEncerraOTutorialDoMenu() {
		Menu("tick 1");
		Troca("MenuCopaBrasil");
		Host.Run("tick 0.2"); // the prompt comes after the rows (0.6 s) and grows in 0.5 s
		Assert.Equal(Localization.Get("Tutorial2"), Texto("FraseTutorial"));
		Assert.Equal(Vector3.one, Escala("Tutorial"));
		Assert.Equal(Vector3.zero, Escala("MenuCopaBRABack"));
		Assert.Equal(0, P31Prefs.getInt("tutorial"));
		Host.Run("tap PAULISTATOUR OnClick");
		Host.Run("tick 0.1");
		Assert.Equal(1, P31Prefs.getInt("tutorial"));
		Assert.Equal(2, ES2.Load<int>("minisoccer.txt?tag=timeEmUso"));
		Assert.Equal("Copa", Application.loadedLevelName);
		Assert.Empty(Engine.errors);
	}

	/// <summary>EUROPA in progress: leaving the cups with it chosen hides the resources bar, and its panel
	/// loads "Copa"; with another cup chosen the bar stays and that cup's panel shows.</summary>
	[Theory]
	[InlineData("EUROPA", "MenuCopaEuropa", true)]
	[InlineData("BRASIL", "MenuCopaBrasil", false)]
	public void CopaEmAndamentoEscondeBarraECarregaCopa(string copa, string painel, bool emAndamento) {
		Prefs("P31Prefs.txt", "tutorial=1", "CopaAtual=EUROPA", "Round=2");
		Save();
		Menu();
		Troca("MenuCopas");
		Host.Run("set MenuCopas qualCopa " + copa);
		Troca("MenuInicial");
		Assert.Equal(emAndamento ? 0 : 1, Escala("BarraMaisResources").x);
		Troca("MenuCopas");
		string saida = Troca(painel);
		Assert.Equal(emAndamento, saida.Contains("scene Copa loaded"));
		Assert.Equal(emAndamento ? "Copa" : "Menu", Application.loadedLevelName);
		if (!emAndamento) Assert.Equal(Vector3.one, Escala("MenuCopaBRALinha1"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LojaMundoTimeCompradoSemToqueSemPrecoComprado() {
		Save("contagemTimes=10", "time10=ARGENTINA");
		Menu();
		Troca("MenuCompraMundo");
		Assert.False(Colisor("ARGENTINA"));
		Assert.Equal(Vector3.zero, Escala("ARGENTINA/TimeValor"));
		Assert.True(Obj("ARGENTINA/Comprado").GetComponent<UISprite>().enabled);
		Assert.True(Colisor("ALEMANHA"));
		Assert.False(Obj("ALEMANHA/Comprado").GetComponent<UISprite>().enabled);
		Assert.Contains("not taken", Host.Run("tap ARGENTINA OnClick"));
	}

	[Fact]
	public void LojaBolasEscondePrecoDasCompradasEMarcaSoAEmUso() {
		Save("contagemBolas=2", "bola1=1", "bola2=3", "bolaEmUso=3");
		Menu();
		Troca("MenuBolas");
		Assert.True(Obj("CompradoBola3").GetComponent<UISprite>().enabled);
		Assert.False(Obj("CompradoBola1").GetComponent<UISprite>().enabled);
		Assert.Equal(Vector3.zero, Escala("Bola1Valor"));
		Assert.Equal(Vector3.zero, Escala("Bola3Valor"));
		Assert.Equal(Vector3.one, Escala("Bola2Valor"));
		Assert.Equal(Vector3.zero, Obj("MenuBolas").GetComponent<MenuBolas>().MenuBolasValor1.transform.localScale); // tweened in, then stopped
	}

	/// <summary>Level 2 of skill 1: two pips, next price 60 x 2.2 x 2.2 floored at each step (132, 290);
	/// level 0 keeps the base price; level 5 hides the buy button. A tap buys the next level when the
	/// coins reach the price, else nothing.</summary>
	[Fact]
	public void SkillsPipsPrecoDoProximoNivelEBotaoNoNivel5() {
		Save("moedas=500", "skill1=2", "skill4=5");
		Menu();
		Troca("MenuSkills");
		Assert.Equal(amarelo, Obj("S1B2").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, Obj("S1B3").GetComponent<UISprite>().color);
		Assert.Equal(amarelo, Obj("S4B5").GetComponent<UISprite>().color);
		Assert.Equal(290, Obj("botaoSkill1").GetComponent<CompraSkill>().valorInicial);
		Assert.Equal("290", Texto("botaoValor1"));
		Assert.Equal(70, Obj("botaoSkill2").GetComponent<CompraSkill>().valorInicial);
		Assert.Equal("70", Texto("botaoValor2"));
		Assert.Equal(Vector3.one, Escala("MenuSkillCompra1"));
		Assert.Equal(Vector3.zero, Escala("MenuSkillCompra4"));

		// The first tap buys level 3 for 290; the second, 210 coins for a price of 638, buys nothing.
		for (int toque = 1; toque <= 2; toque++) {
			Host.Run("tap botaoSkill1 OnClick");
			Host.Run("tick 1");
			Assert.Equal(210, ES2.Load<int>("minisoccer.txt?tag=moedas"));
			Assert.Equal(3, ES2.Load<int>("minisoccer.txt?tag=skill1"));
			Assert.Equal(210, OpcoesDeJogo.Instance.moedas);
			Assert.Equal(3, OpcoesDeJogo.Instance.skill1);
			Assert.Equal("210", Texto("AtualizaMoedas"));
			Assert.Equal(amarelo, Obj("S1B3").GetComponent<UISprite>().color);
			Assert.Equal(Color.white, Obj("S1B4").GetComponent<UISprite>().color);
			Assert.Equal(638, Obj("botaoSkill1").GetComponent<CompraSkill>().valorInicial);
			Assert.Equal("638", Texto("botaoValor1"));
		}
	}

	/// <summary>A tag never saved: a new player gets the starting save written; a player with a save keeps it.</summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SaveInicialSoParaJogadorNovo(bool temSave) {
		if (temSave) Save("moedas=250", "pontos=350", "skill2=3", "contagemTimes=10", "time10=ITALIA", "timeEmUso=10");
		Menu();
		Assert.Equal(temSave ? 250 : 100, ES2.Load<int>("minisoccer.txt?tag=moedas"));
		Assert.Equal(temSave ? 10 : 9, ES2.Load<int>("minisoccer.txt?tag=contagemTimes"));
		Assert.Equal(temSave ? 350 : 0, OpcoesDeJogo.Instance.pontos);
		Assert.Equal(temSave ? 3 : 0, OpcoesDeJogo.Instance.skill2);
		Assert.Equal(temSave ? "ITALIA" : "CARIOCA", OpcoesDeJogo.Instance.TIMEP1);
		Assert.Equal(temSave ? "250" : "100", Texto("AtualizaMoedas"));
		Assert.Equal(!temSave, P31Prefs.hasKey("DivisaoAtual"));
		Assert.Empty(Engine.errors);
	}
}
