using UnityEngine;

/// <summary>
/// A skill's buy button: valorInicial is the price of its next level, set by MenuSkills.
/// </summary>
public class CompraSkill : MonoBehaviour {
	public int valorInicial; //Preço do próximo nível
}
