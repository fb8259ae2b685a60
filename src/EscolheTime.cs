using UnityEngine;

/// <summary>
/// A team's tile in a cup panel: usar is 1 once the team is owned and may be chosen.
/// </summary>
public class EscolheTime : MonoBehaviour {
	public int usar; //1: time comprado, pode ser escolhido
}
