using UnityEngine;

/// <summary>
/// One cell of a reel: its sprite shows the symbol, and a change of symbol is dispatched as
/// OnSymbolChanged.
/// </summary>
public class ReelSymbol : MonoBehaviour
{
	public UISprite sprite;

	public void SetSymbol(string symbolName)
	{
		if (sprite.spriteName == symbolName)
		{
			return;
		}
		sprite.spriteName = symbolName;
		gameObject.DispatchEvent("OnSymbolChanged");
	}
}
