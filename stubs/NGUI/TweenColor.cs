// Stand-in for NGUI's TweenColor: tweens a widget's colour (or its renderer's) over time, in scaled
// time, run by the same frame loop as iTween's tweens. Written from the game's calls; not NGUI's code.
using UnityEngine;

public static class TweenColor {
	public static void Begin(GameObject go, float duration, Color color) {
		iTween.Add(go, "TweenColor", iTween.Hash("time", duration), () => {
			Color from = iTween.GetColor(go);
			return t => iTween.SetColor(go, t >= 1 ? color : Color.Lerp(from, color, t));
		});
	}
}
