using UnityEngine;

/// <summary>
/// The player's Play Games name (PlayerPrefs "nomeGC") on its label: Atualiza shows it, Retira
/// hides it.
/// </summary>
public class AtualizaNomeGC : MonoBehaviour {
	private static AtualizaNomeGC instancia;

	/// <summary>The display of this scene; found when asked before it woke.</summary>
	public static AtualizaNomeGC Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<AtualizaNomeGC>();
			}
			return instancia;
		}
	}

	void Awake () {
		instancia = this;
	}

	public void Atualiza () {
		GetComponent<UILabel>().text = PlayerPrefs.GetString("nomeGC");
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void Retira () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easeType", "easeInBack"));
	}
}
