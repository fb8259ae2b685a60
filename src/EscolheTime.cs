using UnityEngine;

/// <summary>
/// A team's tile in a cup panel, named after the team plus "TOUR": usar is 1 once the team is
/// owned and may be chosen. A tap on a usable tile starts the cup that the panel set in
/// OpcoesDeJogo.qualCopa with this team, then loads the "Copa" scene.
/// </summary>
public class EscolheTime : MonoBehaviour {
	public int usar; //1: time comprado, pode ser escolhido

	void OnClick () {
		if (usar != 1) {
			return;
		}
		string time = name.Substring(0, name.Length - "TOUR".Length);

		// The team in use is kept by its number in the save.
		int contagemTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
		for (int i = 1; i <= contagemTimes; i++) {
			if (ES2.Load<string>("minisoccer.txt?tag=time" + i) == time) {
				ES2.Save<int>(i, "minisoccer.txt?tag=timeEmUso");
			}
		}
		OpcoesDeJogo.Instance.TIMEP1 = time;
		OpcoesDeJogo.Instance.round = 1;
		P31Prefs.setString("CopaAtual", OpcoesDeJogo.Instance.qualCopa);
		P31Prefs.setInt("Round", 1);

		// The menu tutorial asks for this choice; the tutorial match comes next.
		if (P31Prefs.getInt("tutorial") == 0) {
			P31Prefs.setInt("tutorial", 1);
		}

		Destroy(ControlaMenus.Instance);
		Destroy(AnimaPrompts.Instance);
		Application.LoadLevel("Copa");
	}
}
