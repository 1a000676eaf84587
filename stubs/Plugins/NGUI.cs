// Stand-in for the NGUI widgets the scripts use (UILabel, UISprite, UIButton, UISlider).
// A small replacement, not the original plugin: the widgets only hold their values; nothing is drawn.
using UnityEngine;

/// <summary>
/// A text widget.
/// </summary>
public class UILabel : MonoBehaviour {

	public string text = "";

}//	END UILabel.

/// <summary>
/// A sprite widget. It shows when the behaviour is enabled.
/// </summary>
public class UISprite : MonoBehaviour {

	public string spriteName = "";

}//	END UISprite.

/// <summary>
/// A button; the sprite names it shows in each state.
/// </summary>
public class UIButton : MonoBehaviour {

	public string normalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";

}//	END UIButton.

/// <summary>
/// A slider or progress bar; value runs from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour {

	public float value;

}//	END UISlider.
