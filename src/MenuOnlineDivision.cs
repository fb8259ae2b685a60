/*
 * Shows the online division screen. PoeMenu moves the tutorial from step 2 to step 3 and loads the
 * Facebook profile picture when a session is valid. It reads the team in use from saved data,
 * shows its crest and makes it player one's team. It then slides a division strip to an offset
 * based on the player's points and grows the other elements. It also detects a move to a lower
 * division number than the stored one, grants one-time division achievements, and submits points
 * when signed in. TiraMenu slides the strip back off-screen and removes the points and name
 * displays.
 */
using UnityEngine;
using Prime31;

public class MenuOnlineDivision : MonoBehaviour {

	public GameObject MenuDisivionBarra;

	public GameObject MenuDisivionDivisoes;
	public GameObject MenuDisivionSelo;
	public GameObject MenuDisivionValores;

	public GameObject MenuDisivionBack;
	public GameObject MenuDisivionPlay;
	public GameObject MenuDisivionTeamSelect;

	public GameObject MenuDisivionSeloCor;
	public GameObject MenuDisivionSeloNumero;
	public GameObject MenuDivisionEscudo;

	public UITexture fotoFacebook;

	public ParticleEmitter particulas;

	public void PoeMenu() {
		// Only step 2 advances to 3. Step 2 is the value MenuInicial checks before it starts
		// Tutorial2, so opening this screen ends that prompt.
		if(P31Prefs.getInt("tutorial") == 2) {
			P31Prefs.setInt("tutorial", 3);
		}

		if(FacebookCombo.isSessionValid()) {
		// The fetch is asynchronous, and the callback assigns only a non-null texture. If the
		// fetch fails, the photo already shown stays.
		Facebook.instance.fetchProfileImageForUserId(PlayerPrefs.GetString("IdFace"), tex => {
			if(tex != null) {
				fotoFacebook.GetComponent<UITexture>().mainTexture = tex;
			}
		});
		}

		MenuDisivionBarra.transform.localScale = new Vector3(0, 1, 1);

		MenuDisivionTeamSelect.transform.localScale = Vector3.zero;
		MenuDisivionSelo.transform.localScale = Vector3.zero;
		MenuDisivionValores.transform.localScale = Vector3.zero;
		MenuDisivionBack.transform.localScale = Vector3.zero;
		MenuDisivionPlay.transform.localScale = Vector3.zero;

		// The strip is parked at x 3000 so the MoveTo below slides it in from the side.
		MenuDisivionDivisoes.transform.localPosition = new Vector3(3000, 0, 1);

		// The index of the team in use is loaded first and appended to the tag. For example, index
		// 2 loads tag time2, and the crest sprite becomes "TIME-" plus that name.
		string nomeTime = ES2.Load<string>("minisoccer.txt?tag=time" + ES2.Load<int>("minisoccer.txt?tag=timeEmUso"));

		MenuDivisionEscudo.GetComponent<UISprite>().spriteName = "TIME-" + nomeTime;
		OpcoesDeJogo.Instance.TIMEP1 = nomeTime;

		MenuDisivionSeloCor.GetComponent<CoresDivisions>().MudaCor();

		MenuDisivionSeloNumero.GetComponent<UILabel>().text = OpcoesDeJogo.Instance.divisao.ToString();;

		AtualizaPontos.Instance.Atualiza();
		AtualizaNomeGC.Instance.Atualiza();

		iTween.ScaleTo(MenuDisivionBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuDisivionTeamSelect, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionSelo, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));

		// Target x is -(10 - divisao) - pontos * 4.78, with pontos capped at 1000, which gives the
		// -4780 term. For example, division 8 with 200 points gives -2 - 956 = -958. Division 1
		// with 1500 points gives -9 - 4780 = -4789.
		if(OpcoesDeJogo.Instance.pontos <= 1000) {
			iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(-(10 - OpcoesDeJogo.Instance.divisao) - OpcoesDeJogo.Instance.pontos * 4.78f, 0, 1), "time", 1, "islocal", true));
		} else {
			iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(-(10 - OpcoesDeJogo.Instance.divisao) - 4780, 0, 1), "time", 1, "islocal", true));
		}

		// Fires when the current division number is below the stored one, for example stored 5 and
		// now 4. Storing the new value means the shake and particles play once per change.
		if(P31Prefs.getInt("DivisaoAtual") > OpcoesDeJogo.Instance.divisao) {
			iTween.ShakePosition(MenuDisivionSelo, iTween.Hash("x", 0.1f, "time", 0.5f));
			P31Prefs.setInt("DivisaoAtual", OpcoesDeJogo.Instance.divisao);

			particulas.Emit();
		}

		// pinn13, pinn14 and pinn15 mark the rewards for divisions 7, 3 and 1. The key is set and
		// qtdAchievements is incremented even when not signed in, so the unlock call is not
		// retried later. qtdAchievements drives MenuInicial's badge.
		if(!P31Prefs.hasKey("pinn13") && OpcoesDeJogo.Instance.divisao == 7) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_DIVISION_7",true);
			}
			P31Prefs.setInt("pinn13",1);

			P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements") + 1);
		}

		if(!P31Prefs.hasKey("pinn14") && OpcoesDeJogo.Instance.divisao == 3) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_DIVISION_3",true);
			}
			P31Prefs.setInt("pinn14",1);

			P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements") + 1);
		}

		if(!P31Prefs.hasKey("pinn15") && OpcoesDeJogo.Instance.divisao == 1) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_DIVISION_1",true);
			}
			P31Prefs.setInt("pinn15",1);

			P31Prefs.setInt("qtdAchievements", P31Prefs.getInt("qtdAchievements") + 1);
		}

		iTween.ScaleTo(MenuDisivionValores, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionBack, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionPlay, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.9f, "easeType", "easeOutBack"));

		// The current points are submitted each time the menu opens while signed in.
		if(PlayGameServices.isSignedIn()) {
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", OpcoesDeJogo.Instance.pontos, string.Empty);
		}
	}

	/// <summary>
	/// The strip slides back to x 3000, where PoeMenu expects it. The points and name displays that
	/// PoeMenu refreshed are removed here.
	/// </summary>
	public void TiraMenu() {
		iTween.ScaleTo(MenuDisivionBarra, iTween.Hash("scale", new Vector3(0, 1, 1), "time", 0.5f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuDisivionTeamSelect, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.2f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuDisivionSelo, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));

		iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(3000, 0, 1), "time", 0.5f, "easeType", "easeInBack", "islocal", true));

		iTween.ScaleTo(MenuDisivionValores, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionBack, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionPlay, iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.5f, "easeType", "easeInBack"));

		AtualizaPontos.Instance.Retira();
		AtualizaNomeGC.Instance.Retira();
	}
}
