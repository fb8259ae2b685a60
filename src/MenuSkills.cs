/*
 * Animates a four-row skill menu in and out with iTween scale tweens, and fills each row from
 * saved progress. PoeMenu collapses every element, tweens each one back to full size with
 * staggered durations, and loads the four skill counts from the ES2 save file. It then shows a
 * purchase control only for skills whose count is not 5, and calls VerificaSkills. VerificaSkills
 * depends on those loaded counts: it tints that many pip sprites yellow and sets each purchase
 * button's price. TiraMenu only tweens everything back to zero and touches no saved state.
 */
using UnityEngine;

public class MenuSkills: MonoBehaviour {
	
	/// <summary>
	/// Background bars, one per skill row; they are collapsed and restored on the x axis only, so
	/// they grow sideways rather than from a point.
	/// </summary>
	public GameObject MenuSkillBarra1;
	public GameObject MenuSkillBarra2;
	public GameObject MenuSkillBarra3;
	public GameObject MenuSkillBarra4;
	
	public GameObject MenuSkill1;
	public GameObject MenuSkill2;
	public GameObject MenuSkill3;
	public GameObject MenuSkill4;
	
	/// <summary>
	/// Containers for each row's pips; the individual pips are looked up by name in VerificaSkills,
	/// not through these fields.
	/// </summary>
	public GameObject MenuSkillBarrinhas1;
	public GameObject MenuSkillBarrinhas2;
	public GameObject MenuSkillBarrinhas3;
	public GameObject MenuSkillBarrinhas4;
	
	/// <summary>
	/// Purchase controls, one per skill; each is shown only while that skill's saved count differs
	/// from 5.
	/// </summary>
	public GameObject MenuSkillCompra1;
	public GameObject MenuSkillCompra2;
	public GameObject MenuSkillCompra3;
	public GameObject MenuSkillCompra4;
	
	public GameObject MenuSkillTitulo;
	public GameObject MenuSkillBack;
	
	/// <summary>
	/// Buttons carrying a CompraSkill component, whose valorInicial VerificaSkills sets to the
	/// computed price; the matching botaoValor label shows the same number.
	/// </summary>
	public GameObject botaoSkill1;
	public GameObject botaoSkill2;
	public GameObject botaoSkill3;
	public GameObject botaoSkill4;
	public UILabel botaoValor1;
	public UILabel botaoValor2;
	public UILabel botaoValor3;
	public UILabel botaoValor4;
	
	/// <summary>
	/// Saved count per skill, loaded in PoeMenu from tags skill1 to skill4 and read by
	/// VerificaSkills; they hold whatever was last loaded until PoeMenu runs again.
	/// </summary>
	private int contagemSkill1;
	private int contagemSkill2;
	private int contagemSkill3;
	private int contagemSkill4;
	
	public void PoeMenu() {
		// Starting scales are forced before tweening so the entrance always begins collapsed, even
		// if the menu was left at full size or mid-tween.
		MenuSkillBarra1.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra2.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra3.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra4.transform.localScale = new Vector3(0,1,1);
		MenuSkill1.transform.localScale = Vector3.zero;
		MenuSkill2.transform.localScale = Vector3.zero;
		MenuSkill3.transform.localScale = Vector3.zero;
		MenuSkill4.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas1.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas2.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas3.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas4.transform.localScale = Vector3.zero;
		MenuSkillCompra1.transform.localScale = Vector3.zero;
		MenuSkillCompra2.transform.localScale = Vector3.zero;
		MenuSkillCompra3.transform.localScale = Vector3.zero;
		MenuSkillCompra4.transform.localScale = Vector3.zero;
		MenuSkillTitulo.transform.localScale = Vector3.zero;
		MenuSkillBack.transform.localScale = Vector3.zero;
		// Durations grow by 0.1s per row, so row 1 settles first and row 4 last; easeOutBack
		// overshoots slightly before settling at scale 1.
		iTween.ScaleTo(MenuSkillBarra1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .2f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarra2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarra3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarra4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkill1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkill2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkill3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkill4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarrinhas1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarrinhas2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarrinhas3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBarrinhas4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		// The counts must be loaded before the purchase checks below and before VerificaSkills,
		// since both read them.
		contagemSkill1 = ES2.Load<int>("minisoccer.txt?tag=skill1");
		contagemSkill2 = ES2.Load<int>("minisoccer.txt?tag=skill2");
		contagemSkill3 = ES2.Load<int>("minisoccer.txt?tag=skill3");
		contagemSkill4 = ES2.Load<int>("minisoccer.txt?tag=skill4");
		// Only a count of exactly 5 keeps the purchase control hidden at the zero scale set above;
		// any other value, including 0, tweens it in.
		if (contagemSkill1 != 5) {
			iTween.ScaleTo(MenuSkillCompra1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .3f, "easeType", "easeOutBack"));
		}
		if (contagemSkill2 != 5) {
			iTween.ScaleTo(MenuSkillCompra2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .4f, "easeType", "easeOutBack"));
		}
		if (contagemSkill3 != 5) {
			iTween.ScaleTo(MenuSkillCompra3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		}
		if (contagemSkill4 != 5) {
			iTween.ScaleTo(MenuSkillCompra4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		}
		// Title and back button use the longest duration, 0.9s, so they finish after the rows.
		iTween.ScaleTo(MenuSkillTitulo, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuSkillBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		
		// Runs after the loads above because it reads the contagemSkill fields.
		VerificaSkills();
	}
	
	public void TiraMenu() {
		// Exit durations run in reverse, so row 4 collapses first (0.2s) and row 1 last (0.5s);
		// purchase controls are tweened to zero whether or not they were shown.
		iTween.ScaleTo(MenuSkillBarra1, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarra2, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarra3, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarra4, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .2f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkill1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkill2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkill3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkill4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarrinhas1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarrinhas2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarrinhas3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBarrinhas4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillCompra1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillCompra2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillCompra3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillCompra4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillTitulo, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuSkillBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
	}
	
	/// <summary>
	/// Paints the owned pips and computes each skill's next price from the loaded counts; a count
	/// of 0 skips both steps for that skill.
	/// </summary>
	private void VerificaSkills() {
		// Pips are named S1B1 up to S1B{count}, and each must exist as an active object for Find
		// to return it; pips above the count are not touched and keep their current colour.
		for (int i = 1; i <= contagemSkill1; i++) {
			GameObject.Find("S1B" + i).GetComponent<UISprite>().color = new Color(1f,1f,0f,1f);
		}
		for (int i = 1; i <= contagemSkill2; i++) {
			GameObject.Find("S2B" + i).GetComponent<UISprite>().color = new Color(1f,1f,0f,1f);
		}
		for (int i = 1; i <= contagemSkill3; i++) {
			GameObject.Find("S3B" + i).GetComponent<UISprite>().color = new Color(1f,1f,0f,1f);
		}
		for (int i = 1; i <= contagemSkill4; i++) {
			GameObject.Find("S4B" + i).GetComponent<UISprite>().color = new Color(1f,1f,0f,1f);
		}
		
		// Price starts at 60 and is multiplied by 2.2 once per owned level, floored after each
		// step: with count 2, 60 becomes 132, then 290.
		if (contagemSkill1 > 0) {
			int startValue1 = 60;
			for (int i = 1; i <= contagemSkill1; i++) {
				startValue1 = Mathf.FloorToInt(startValue1 * 2.2f);
			}
			// With a count of 0 this block is skipped, so the button keeps the valorInicial and
			// label it already had.
			botaoSkill1.GetComponent<CompraSkill>().valorInicial = startValue1;
			botaoValor1.text = startValue1.ToString("");
		}
		
		// Same rule with a base of 70: count 1 gives floor(70 × 2.2) = 154.
		if (contagemSkill2 > 0) {
			int startValue2 = 70;
			for (int i = 1; i <= contagemSkill2; i++) {
				startValue2 = Mathf.FloorToInt(startValue2 * 2.2f);
			}
			botaoSkill2.GetComponent<CompraSkill>().valorInicial = startValue2;
			botaoValor2.text = startValue2.ToString("");
		}
		
		// Same rule with a base of 80: count 1 gives 176.
		if (contagemSkill3 > 0) {
			int startValue3 = 80;
			for (int i = 1; i <= contagemSkill3; i++) {
				startValue3 = Mathf.FloorToInt(startValue3 * 2.2f);
			}
			botaoSkill3.GetComponent<CompraSkill>().valorInicial = startValue3;
			botaoValor3.text = startValue3.ToString("");
		}
		
		// Same rule with a base of 50: count 1 gives 110.
		if (contagemSkill4 > 0) {
			int startValue4 = 50;
			for (int i = 1; i <= contagemSkill4; i++) {
				startValue4 = Mathf.FloorToInt(startValue4 * 2.2f);
			}
			botaoSkill4.GetComponent<CompraSkill>().valorInicial = startValue4;
			botaoValor4.text = startValue4.ToString("");
		}
	}
}
