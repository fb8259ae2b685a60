/*
 * Animates a ball-selection menu onto and off the screen, and marks which balls are owned and
 * which one is in use. PoeMenu sets every element to zero scale, starts iTween grow animations,
 * and then calls VerificaBolas. VerificaBolas reads the saved ball list from minisoccer.txt
 * through ES2 and overrides the price and owned markers. TiraMenu runs the shrink animations.
 * VerificaBolas must run after the tweens start, because it stops the tween on each owned ball's
 * price object before setting its scale to zero.
 */
using UnityEngine;

public class MenuBolas : MonoBehaviour {

	/// <summary>
	/// Scaled only on x, from 0 to 1, so it opens as a horizontal stretch rather than growing from
	/// a point.
	/// </summary>
	public GameObject MenuBolasBarra;
	public GameObject MenuBola1;
	public GameObject MenuBola2;
	public GameObject MenuBola3;
	public GameObject MenuBola4;
	public GameObject MenuBola5;
	public GameObject MenuBolasValor1;
	public GameObject MenuBolasValor2;
	public GameObject MenuBolasValor3;
	public GameObject MenuBolasValor4;
	public GameObject MenuBolasValor5;
	public GameObject MenuBolasBack;
	

	
	public void PoeMenu(){
		
		// Every element starts at zero so the grow animation shows even when the menu is already
		// open. ScaleTo animates from the current scale, so without this reset an open menu would
		// not change.
		MenuBolasBarra.transform.localScale = new Vector3(0f,1f,1f);
		MenuBola1.transform.localScale = Vector3.zero;
		MenuBola2.transform.localScale = Vector3.zero;
		MenuBola3.transform.localScale = Vector3.zero;
		MenuBola4.transform.localScale = Vector3.zero;
		MenuBola5.transform.localScale = Vector3.zero;
		MenuBolasValor1.transform.localScale = Vector3.zero;
		MenuBolasValor2.transform.localScale = Vector3.zero;
		MenuBolasValor3.transform.localScale = Vector3.zero;
		MenuBolasValor4.transform.localScale = Vector3.zero;
		MenuBolasValor5.transform.localScale = Vector3.zero;
		MenuBolasBack.transform.localScale = Vector3.zero;
		
		iTween.ScaleTo(MenuBolasBarra, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5f, "easeType", "easeOutBack"));
		// Times mirror around the middle item: Bola3 takes 0.3 s, Bola2 and Bola4 take 0.6 s, and
		// Bola1 and Bola5 take 0.9 s. The row fills from the centre outward, and each price object
		// uses its ball's timing.
		iTween.ScaleTo(MenuBola1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBola2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBola3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBola4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBola5, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasValor1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasValor2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasValor3, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasValor4, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasValor5, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuBolasBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		VerificaBolas();
		
	}

	public void TiraMenu(){
		iTween.ScaleTo(MenuBolasBarra, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.5f, "easeType", "easeInBack"));
		// Closing reverses the order: the outer items take 0.3 s and Bola3 takes 0.9 s, so the row
		// empties toward the centre. z stays 1 while x and y go to 0.
		iTween.ScaleTo(MenuBola1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBola2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBola3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.9f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBola4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBola5, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasValor1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasValor2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasValor3, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.9f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasValor4, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasValor5, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuBolasBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
	}

	/// <summary>
	/// contagemBolas is the number of owned balls, bola1 to bolaN hold their numeric ids, and
	/// bolaEmUso holds the selected id. Example: with a count of 2, bola1 = 3, bola2 = 5 and
	/// bolaEmUso = 5, the CompradoBola3 and CompradoBola5 sprites are hidden, Bola3Valor and
	/// Bola5Valor shrink to zero, and then CompradoBola5 is shown again. With a count of 0 the loop
	/// does nothing and only the in-use marker is enabled.
	/// </summary>
	private void VerificaBolas(){

		int contagemTotalBolas = ES2.Load<int>("minisoccer.txt?tag=contagemBolas");
		for(int y=1; y <= contagemTotalBolas; y++){
			GameObject.Find("CompradoBola" + ES2.Load<int>("minisoccer.txt?tag=bola" + y.ToString())).GetComponent<UISprite>().enabled = false;
			GameObject bolaValor = GameObject.Find("Bola" + ES2.Load<int>("minisoccer.txt?tag=bola" + y.ToString()) + "Valor");
			// Stopping first cancels any running tween on this object, including one PoeMenu just
			// started. That tween would otherwise grow the object back after the zero scale set
			// below.
			iTween.Stop(bolaValor);
			bolaValor.transform.localScale = Vector3.zero;
		}
		// Runs after the loop, so the selected ball's marker ends enabled even though the loop hid
		// the marker of every owned ball.
		GameObject.Find("CompradoBola" + ES2.Load<int>("minisoccer.txt?tag=bolaEmUso")).GetComponent<UISprite>().enabled = true;



	}

}
