/*
 * Shows a statistics panel: its pieces are tweened in, labels are filled from saved values, and,
 * when the player is signed in to Google Play Game Services, all-time leaderboard scores are
 * requested to show the world rank. PoeMenu stores the local player's id and subscribes
 * loadScoresSucceededEvent, which finds that id among returned scores and writes the rank with an
 * English ordinal suffix. TiraMenu removes one subscription and tweens everything out, so calls
 * are meant to come in pairs.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class MenuStats: MonoBehaviour {
	
	public GameObject MenuStatsTitulo;
	public GameObject MenuStatsBarra;
	public GameObject MenuStatsTextos;
	public GameObject MenuStatsSeloDivision;
	public GameObject MenuStatsBack;
	
	public GameObject MenuStatsSeloCor;
	public GameObject MenuStatsSeloNumero;
	
	public UILabel WorldRanking;
	public UILabel TotalPoints;
	public UILabel HigherDivision;
	public UILabel MPVictories;
	public UILabel MPDefeats;
	public UILabel Victories;
	public UILabel Defeats;
	public UILabel GoalsScored;
	public UILabel GoalsConceded;
	
	/// <summary>
	/// Local player's id, set only when signed in; compared with each returned score's playerId.
	/// </summary>
	private string idGPGS;
	
	public void PoeMenu() {
		if (PlayGameServices.isSignedIn()) {
			GPGPlayerInfo player = PlayGameServices.getLocalPlayerInfo();
			idGPGS = player.playerId;
			PlayGameServices.loadScoresForLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.AllTime, false, false);
		} else {
			// Not signed in: no scores are requested and the rank shows a dash.
			WorldRanking.text = "-";
		}
		
		// The handler is added on every call, signed in or not; TiraMenu removes one copy, so an
		// unpaired second PoeMenu would make each result be handled twice.
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
		
		MenuStatsBarra.transform.localScale = new Vector3(0,1,1);
		MenuStatsTitulo.transform.localScale = Vector3.zero;
		MenuStatsTextos.transform.localScale = Vector3.zero;
		MenuStatsSeloDivision.transform.localScale = Vector3.zero;
		MenuStatsBack.transform.localScale = Vector3.zero;
		// The seal colour comes from CoresDivisions and its number from the current division in
		// OpcoesDeJogo.
		MenuStatsSeloCor.GetComponent<CoresDivisions>().MudaCor();
		MenuStatsSeloNumero.GetComponent<UILabel>().text = OpcoesDeJogo.Instance.divisao.ToString("");
		iTween.ScaleTo(MenuStatsBarra, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuStatsTitulo, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuStatsTextos, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuStatsSeloDivision, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .7f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuStatsBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .7f, "easeType", "easeOutBack"));
		
		// Total points come from the ES2 save file, the other counters from P31Prefs keys.
		TotalPoints.text = ES2.Load<int>("minisoccer.txt?tag=pontos").ToString();
		HigherDivision.text = P31Prefs.getInt("MaiorDivisao").ToString("");
		MPVictories.text = P31Prefs.getInt("partidasGanhasMP").ToString("");
		MPDefeats.text = P31Prefs.getInt("partidasPerdidasMP").ToString("");
		Victories.text = P31Prefs.getInt("partidasGanhas").ToString("");
		Defeats.text = P31Prefs.getInt("partidasPerdidas").ToString("");
		GoalsScored.text = P31Prefs.getInt("golsFavor").ToString("");
		GoalsConceded.text = P31Prefs.getInt("golsContra").ToString("");
	}
	
	public void TiraMenu() {
		// Removing the handler stops rank results from updating the label after the panel closes.
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		
		iTween.ScaleTo(MenuStatsBarra, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuStatsTitulo, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .2f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuStatsTextos, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuStatsSeloDivision, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuStatsBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .5f, "easeType", "easeInBack"));
	}
	
	/// <summary>
	/// Scans every returned score for the local player's id; if none matches, the label keeps its
	/// previous text. The suffix is chosen by the rank's text: 1 gives "1st", 2 "2nd", 3 "3rd", and
	/// any other rank gets "th", for example "4th".
	/// </summary>
	private void loadScoresSucceededEvent( List<GPGScore> scores )
    {
        foreach( GPGScore s in scores )
        {	
			if (s.playerId == idGPGS) {
				if(s.rank.ToString() == "1") {
					WorldRanking.text = s.rank.ToString()+"st";
				} else if (s.rank.ToString() == "2") {
					WorldRanking.text = s.rank.ToString()+"nd";
				} else if (s.rank.ToString() == "3") {
					WorldRanking.text = s.rank.ToString()+"rd";
				} else {
					WorldRanking.text = s.rank.ToString()+"th";
				}
			}
        }
    }
}
