// Stand-in for the NGUI widgets: UIWidget, UIBasicSprite, UILabel, UISprite, UITexture, plus the plain UITextList and UIScrollView that HUB holds.
// Prefab fields: UIWidget (all): color [r,g,b,a]; UILabel: text, trueTypeFont; UISprite: spriteName, flip.
using UnityEngine;

/// <summary>A drawn UI element: its tint, whose alpha the fades change.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get => color.a; set => color.a = value; }
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public Flip flip;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Font trueTypeFont;
}

/// <summary>A sprite of the atlas, shown by name.</summary>
public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite { }

public class UITextList : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }
