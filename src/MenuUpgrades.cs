/*
 * Animates the upgrades panel in and out with iTween scale tweens; it reads no saved data and
 * holds no state. PoeMenu snaps each element to collapsed scale and tweens it to full size, and
 * TiraMenu tweens them back. Buttons and texts are timed in pairs: 1 and 4 take 0.9s in and 0.3s
 * out, while 2 and 3 take 0.6s both ways.
 */
using UnityEngine;

public class MenuUpgrades: MonoBehaviour {
	
	public GameObject MenuUpgradesBotao1;
	public GameObject MenuUpgradesBotao2;
	public GameObject MenuUpgradesBotao3;
	public GameObject MenuUpgradesBotao4;
	public GameObject MenuUpgradesTexto1;
	public GameObject MenuUpgradesTexto2;
	public GameObject MenuUpgradesTexto3;
	public GameObject MenuUpgradesTexto4;
	/// <summary>
	/// The bar is collapsed on the x axis only, so it grows sideways while everything else grows
	/// from a point.
	/// </summary>
	public GameObject MenuUpgradesBarra;
	public GameObject MenuUpgradesBack;
	public GameObject MenuUpgradesFreeGold;
	
	public void PoeMenu() {
		// Starting scales are forced first so the entrance always begins collapsed, whatever state
		// the previous exit left.
		MenuUpgradesBarra.transform.localScale = new Vector3(0,1,1);
		MenuUpgradesBotao1.transform.localScale = Vector3.zero;
		MenuUpgradesBotao2.transform.localScale = Vector3.zero;
		MenuUpgradesBotao3.transform.localScale = Vector3.zero;
		MenuUpgradesBotao4.transform.localScale = Vector3.zero;
		MenuUpgradesTexto1.transform.localScale = Vector3.zero;
		MenuUpgradesTexto2.transform.localScale = Vector3.zero;
		MenuUpgradesTexto3.transform.localScale = Vector3.zero;
		MenuUpgradesTexto4.transform.localScale = Vector3.zero;
		MenuUpgradesBack.transform.localScale = Vector3.zero;
		MenuUpgradesFreeGold.transform.localScale = Vector3.zero;
		// The bar arrives in 0.5s; the back and free-gold elements share the 0.9s timing of the
		// outer buttons.
		iTween.ScaleTo(MenuUpgradesBarra, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesFreeGold, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", .9f, "easeType", "easeOutBack"));
	}
	
	public void TiraMenu() {
		// The exit keeps the bar at 0.5s, and every element except the bar and the middle pair,
		// including back and free gold, closes in 0.3s.
		iTween.ScaleTo(MenuUpgradesBarra, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", .5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesFreeGold, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", .3f, "easeType", "easeInBack"));
	}
}
