using UnityEngine;

/// <summary>
/// The loading overlay: AbreLoading puts it over the screen, FechaLoading takes it away at once
/// and ReduzLoading shrinks it away.
/// </summary>
public class Loading : MonoBehaviour {
	private static Loading instancia;

	/// <summary>The overlay of this scene; found when asked before it woke.</summary>
	public static Loading Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<Loading>();
			}
			return instancia;
		}
	}

	void Awake () {
		instancia = this;
	}

	/// <summary>Shows the overlay at the given size (1 covers the screen).</summary>
	public void AbreLoading (int tamanho) {
		iTween.Stop(gameObject);
		transform.localScale = new Vector3(tamanho, tamanho, 1);
	}

	public void FechaLoading () {
		iTween.Stop(gameObject);
		transform.localScale = Vector3.zero;
	}

	public void ReduzLoading () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", "easeInBack"));
	}
}
