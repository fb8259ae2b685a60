// The scenes, built in code (the scene files are not in the repository): each holds one object for
// each of its scripts and the objects its scripts find by name. A public object field left empty is
// filled as the scene would fill it: a field typed as a script of the game gets that scene's
// instance of it; any other gets the scene's object named like the field, made with the component
// the field needs when it is missing, so every field named NGUIchute, for instance, is one object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Cenas {
	static readonly Assembly jogo = typeof(Jogo).Assembly, motor = typeof(GameObject).Assembly;

	/// <summary>Every scene: the options kept across scenes (a second copy destroys itself).</summary>
	static readonly string[] todas = { "Opcoes: OpcoesDeJogo" };

	static readonly string[] menu = {
		"MenuInicial: MenuInicial", "MenuConfig: MenuConfig", "MenuCopas: MenuCopas",
		"MenuCopaBrasil: MenuCopaBrasil", "MenuCopaEuropa: MenuCopaEuropa", "MenuCopaMundo: MenuCopaMundo",
		"MenuCompraBrasil: MenuCompraBrasil", "MenuCompraEuropa: MenuCompraEuropa", "MenuCompraMundo: MenuCompraMundo",
		"MenuBolas: MenuBolas", "MenuSkills: MenuSkills", "MenuStats: MenuStats", "MenuOnlineDivision: MenuOnlineDivision",
		"MenuFreeGold: MenuFreeGold", "MenuMoreGold: MenuMoreGold", "MenuUpgrades: MenuUpgrades",
		"ControlaMenus: ControlaMenus", "AnimaPrompts: AnimaPrompts", "Loading: Loading",
		"AtualizaMoedas: UILabel AtualizaMoedas", "AtualizaPontos: UILabel AtualizaPontos", "AtualizaNomeGC: UILabel AtualizaNomeGC",
		"IniciaFacebook: IniciaFacebook", "iniciaAds: iniciaAds", "ProcuraOD: ProcuraOD",
		"CancelaBuscaOD: UISprite BoxCollider UIButton CancelaBuscaOD", "ConvidaAmigoVS: UISprite BoxCollider UIButton ConvidaAmigoVS",
		"OponenteDesconectou: UISprite OponenteDesconectou scale=0", "CompartilhaFacebook: UISprite BoxCollider UIButton CompartilhaFacebook",
		// the connect button of each section (the main menu's is its MenuInicialConectaFacebook)
		"MenuInicialConectaFacebook: UISprite BoxCollider UIButton ConectaFacebook qualSecao=Menu",
		"ConectaFacebookConfig: UISprite BoxCollider UIButton ConectaFacebook qualSecao=Config",
		"ConectaFacebookFreeGold: UISprite BoxCollider UIButton ConectaFacebook qualSecao=FreeGold",
		// prompts, badges and the tutorial's hand start hidden
		"PromptMenu: PromptMenu", "Tutorial: UISprite scale=0", "ConectarGC: UISprite scale=0", "lente: UISprite scale=0",
		"promptRetry: UISprite scale=0", "promptSkillsAdversario: UISprite scale=0", "promptEsperaInicio: UISprite scale=0",
		"notifBrasil: UISprite scale=0", "notifEuropa: UISprite scale=0", "notifMundo: UISprite scale=0",
		"FraseTutorial: UILabel", "MaoTutorial0: UISprite scale=0", "BarraMaisResources", "Musica: AudioSource",
		"MenuStatsSeloCor: UISprite CoresDivisions", "MenuDisivionSeloCor: UISprite CoresDivisions", "SeloOP: UISprite CoresDivisions",
		"botaoSkill1: UISprite BoxCollider UIButton CompraSkill valorInicial=60 qualSkill=1", "botaoSkill2: UISprite BoxCollider UIButton CompraSkill valorInicial=70 qualSkill=2",
		"botaoSkill3: UISprite BoxCollider UIButton CompraSkill valorInicial=80 qualSkill=3", "botaoSkill4: UISprite BoxCollider UIButton CompraSkill valorInicial=50 qualSkill=4",
		"botaoValor1: UILabel text=60", "botaoValor2: UILabel text=70", "botaoValor3: UILabel text=80", "botaoValor4: UILabel text=50",
	};

	static readonly string[] copa = { "mostraAds: mostraAds", "AtualizaMoedas: UILabel AtualizaMoedas" };

	static readonly string[] partida = {
		"Bola: Rigidbody SphereCollider MeshRenderer Jogo JogoVS pos=0,0.38,0",
		"Main Camera: Camera AudioListener CamMove CamMoveVS tag=MainCamera pos=0,2.5,-6",
		"UI Root: GameplayNGUI precoExtratime=100 precoContinue=150",
		"GameplayNGUIControle: UISprite BoxCollider UIButton GameplayNGUIControle",
		"PauseNGUI: PauseNGUI", "TravaCamera: TravaCamera", "Sombra: Sombra",
		"SegueBolaAndroid: MeshRenderer SegueBolaAndroid", "Torcida: BoxCollider Torcida tag=Torcida",
		"UIViewport: Camera UIViewport", "minhasMoedas: UILabel AtualizaMoedas", "Loading: Loading",
		"Gol1: BoxCollider MeshRenderer pos=0,0,-18", "Gol2: BoxCollider MeshRenderer pos=0,0,18",
		"Fora: BoxCollider",
		"Trave1: BoxCollider pos=0,1,-18", "Trave2: BoxCollider pos=0,1,18", "PinosP1: BoxCollider pos=0,0.38,-10",
		"PinosP2: BoxCollider pos=0,0.38,10", "laterais: BoxCollider", "goleiroP1: BoxCollider pos=0,0.38,-17",
		"goleiroP2: BoxCollider pos=0,0.38,17", "rede001: BoxCollider pos=0,1,-19", "rede002: BoxCollider pos=0,1,19",
		"Cena: Animation", "CubeSaida", "fogo: ParticleSystem", "torcidaSom: AudioSource",
		"TimeP1CCPU: UISprite", "TacaCCPU: UISprite", "FraseTutorial: UILabel", "topLeft: pos=-2,2,0", "bottomRight: pos=2,0,0",
		// prompts and notices start hidden
		"promptWin: UISprite scale=0", "promptLose: UISprite scale=0", "promptCampeao: UISprite scale=0", "promptPause: UISprite scale=0",
		"promptTutorial: UISprite scale=0", "promptSemDinheiro: UISprite scale=0", "lentePrompt: UISprite scale=0", "fundoPrompt: UISprite scale=0",
		"NGUIgoal: UISprite scale=0", "NGUIfora: UILabel scale=0", "NGUIgoldenGoal: UILabel scale=0", "frasePerdeu: UILabel scale=0",
	};

	/// <summary>Fields that name another object than themselves.</summary>
	static readonly Dictionary<string, string> apelidos = new Dictionary<string, string> {
		{ "cam", "Main Camera" }, { "sourceCamera", "Main Camera" }, { "objectToFollow", "Bola" }, { "bola", "Bola" },
		{ "promptPerdeu", "promptLose" }, { "promptGanhou", "promptWin" }, { "NGUIgol", "NGUIgoal" },
		{ "MenuBolasValor1", "Bola1Valor" }, { "MenuBolasValor2", "Bola2Valor" }, { "MenuBolasValor3", "Bola3Valor" },
		{ "MenuBolasValor4", "Bola4Valor" }, { "MenuBolasValor5", "Bola5Valor" },
	};

	/// <summary>The teams with a shop tile (named after the team) and a cup tile (team + "TOUR"): the starting
	/// save's nine, whose cup tiles are usable, and three to buy; a team the save names is added (Times).</summary>
	static readonly string[] times = { "CARIOCA", "PAULISTA", "MINEIRO", "GAUCHO", "BAIANO", "PARANAENSE", "PERNAMBUCANO", "CEARENSE", "GOIANO", "ARGENTINA", "ALEMANHA", "ITALIA" };

	static readonly Dictionary<string, UnityEngine.Object> recursos = new Dictionary<string, UnityEngine.Object>();
	static readonly HashSet<GameObject> criados = new HashSet<GameObject>();
	static Dictionary<string, Type> tipos;

	static Type Tipo(string nome) {
		if (tipos == null) {
			tipos = new Dictionary<string, Type>();
			foreach (Type t in motor.GetTypes().Concat(jogo.GetTypes()))
				if (typeof(Component).IsAssignableFrom(t)) tipos[t.Name] = t;
		}
		return tipos[nome];
	}

	/// <summary>The scene builder: Engine.LoadLevelNow calls it while loading, so the scripts wake once all is built.</summary>
	internal static void Monta(string cena) {
		recursos.Clear(); criados.Clear();
		UnityEngine.Debug.output("scene " + cena + " loaded");
		List<string> lista = new List<string>(todas);
		switch (cena) {
			case "Menu": lista.AddRange(menu); break;
			case "Copa": lista.AddRange(copa); break;
			case "Dia": case "Noite": case "Chuva": lista.AddRange(partida); break;
			default: UnityEngine.Debug.output("(no such scene: " + cena + ")"); break;
		}
		foreach (string linha in lista) Cria(linha);
		if (cena == "Menu") PecasDoMenu();
		Preenche();
	}

	/// <summary>Builds an object from its line: "Name: Component ... field=value tag=T pos=x,y,z".</summary>
	static GameObject Cria(string linha) {
		int i = linha.IndexOf(':');
		GameObject o = new GameObject(i < 0 ? linha : linha.Substring(0, i));
		if (i < 0) { o.AddComponent<UISprite>(); return o; }
		foreach (string p in linha.Substring(i + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
			int e = p.IndexOf('=');
			if (e < 0) { Adiciona(o, Tipo(p)); continue; }
			string k = p.Substring(0, e), v = p.Substring(e + 1);
			if (k == "tag") o.tag = v;
			else if (k == "scale") o.transform.localScale = Vector3.one * float.Parse(v, CultureInfo.InvariantCulture);
			else if (k == "pos") { float[] n = v.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray(); o.transform.position = new Vector3(n[0], n[1], n[2]); }
			else Host.Atribui(o, k, v);
		}
		return o;
	}

	static Component Adiciona(GameObject o, Type t) {
		Component c = o.GetComponent(t);
		if (c != null) return c;
		if (t == typeof(Collider)) t = typeof(BoxCollider);
		else if (t == typeof(Renderer)) t = typeof(MeshRenderer);
		else if (t.IsAbstract) t = t.Assembly.GetTypes().First(s => t.IsAssignableFrom(s) && !s.IsAbstract);
		if (t.Name == "UIButton" && o.GetComponent<Collider>() == null) o.AddComponent<BoxCollider>();
		return o.AddComponent(t);
	}

	/// <summary>The Menu's named pieces: team tiles, ball prices and marks, skill pips (own and the opponent's).</summary>
	static void PecasDoMenu() {
		foreach (string t in Times()) {
			GameObject loja = Cria(t + ": UISprite BoxCollider");
			Filho(loja, "TimeValor: UILabel");
			Filho(loja, "Comprado: UISprite enabled=false");
			bool inicial = Array.IndexOf(times, t) is >= 0 and < 9; // usable, no padlock
			Filho(Cria(t + "TOUR: UISprite BoxCollider EscolheTime" + (inicial ? " usar=1" : "")), "Cadeado: UISprite" + (inicial ? " enabled=false" : ""));
		}
		for (int b = 1; b <= 5; b++) {
			Cria("CompradoBola" + b + ": UISprite enabled=false");
			Cria("Bola" + b + "Valor: UILabel");
		}
		for (int s = 1; s <= 4; s++)
			for (int n = 1; n <= 5; n++) { Cria("S" + s + "B" + n + ": UISprite"); Cria("S" + s + "B" + n + "P2: UISprite"); }
	}

	/// <summary>The cups' teams, and any other team the save names (time1, time2, ...).</summary>
	static IEnumerable<string> Times() {
		HashSet<string> nomes = new HashSet<string>(times);
		try {
			int n = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
			for (int i = 1; i <= n; i++) nomes.Add(ES2.Load<string>("minisoccer.txt?tag=time" + i));
		} catch (Exception) { }
		return nomes;
	}

	static void Filho(GameObject pai, string linha) { Cria(linha).transform.parent = pai.transform; }

	/// <summary>Fills the empty public object fields of the scene's scripts; fields typed as components first, plain objects last.</summary>
	static void Preenche() {
		HashSet<Component> feitos = new HashSet<Component>();
		bool novos = true;
		while (novos) {
			novos = false;
			List<KeyValuePair<Component, FieldInfo>> campos = new List<KeyValuePair<Component, FieldInfo>>();
			foreach (GameObject g in Engine.Objects()) {
				if (g.keep) continue;
				foreach (Component c in g.GetComponents<Component>()) {
					if (c.GetType().Assembly != jogo || !feitos.Add(c)) continue;
					novos = true;
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) campos.Add(new KeyValuePair<Component, FieldInfo>(c, f));
				}
			}
			foreach (KeyValuePair<Component, FieldInfo> cf in campos.OrderBy(x => x.Value.FieldType == typeof(GameObject) ? 1 : 0)) {
				UnityEngine.Object atual = (UnityEngine.Object)cf.Value.GetValue(cf.Key);
				if (atual == null) cf.Value.SetValue(cf.Key, Valor(cf.Value));
			}
		}
	}

	static UnityEngine.Object Valor(FieldInfo f) {
		Type t = f.FieldType;
		string nome = apelidos.ContainsKey(f.Name) ? apelidos[f.Name] : f.Name;
		if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) {
			UnityEngine.Object r;
			if (!recursos.TryGetValue(nome, out r)) {
				r = t.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(1, 1) : (UnityEngine.Object)Activator.CreateInstance(t);
				r.name = nome;
				recursos[nome] = r;
			}
			return r;
		}
		GameObject o = Engine.Objects().FirstOrDefault(g => g.name == nome && !g.keep);
		if (o == null && t.Assembly == jogo) {
			Component ja = Engine.Objects().Where(g => !criados.Contains(g)).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null);
			if (ja != null) return ja;
		}
		if (o == null) {
			o = new GameObject(nome);
			criados.Add(o);
			if (t == typeof(GameObject)) Adiciona(o, Tipo(nome.Contains("otao") ? "UIButton" : Rotulo(nome) ? "UILabel" : "UISprite"));
			if (nome.Contains("otao")) Adiciona(o, typeof(UISprite));
		}
		if (t == typeof(GameObject)) return o;
		if (t == typeof(Transform)) return o.transform;
		if (t.Name == "UIButton") Adiciona(o, typeof(UISprite));
		return Adiciona(o, t);
	}

	static bool Rotulo(string nome) {
		return new[] { "Texto", "Numero", "Frase", "Valor", "Label" }.Any(nome.Contains);
	}
}
