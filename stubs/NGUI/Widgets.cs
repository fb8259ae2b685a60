// Stand-in for NGUI's widgets, the game's user interface: UIWidget (colour, alpha, size), UISprite,
// UILabel, UITexture and UIButton. Nothing is drawn (the renderer is not rebuilt); each keeps what the
// scripts set, for the host to show. Written from the game's calls; not NGUI's code.
using UnityEngine;

public class UIWidget : Behaviour {
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public int width, height;
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UISprite : UIWidget {
	public string spriteName;
	/// <summary>How much of the sprite is drawn, 0 to 1 (the power and timer bars).</summary>
	public float fillAmount = 1;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

/// <summary>A button: taps reach it through its collider.</summary>
public class UIButton : Behaviour {
	/// <summary>A disabled button takes no taps: its collider is switched off.</summary>
	public bool isEnabled {
		get { return enabled && (collider == null || collider.enabled); }
		set { if (collider != null) collider.enabled = value; }
	}
}
