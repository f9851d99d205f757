/*
 * Assigns a sprite to a UI Image and tints it white with the given alpha; an alpha of zero hides
 * it, and one shows it unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 便利機能集
/// </summary>
public class Utils
{
	/// <summary>
	/// Sets the sprite.
	/// </summary>
	/// <param name="image">Image.</param>
	/// <param name="sprite">Sprite.</param>
	/// <param name="alpha">Alpha.</param>
	public static void SetSprite(Image image, Sprite sprite, float alpha)
	{
		image.sprite = sprite;
		image.color = new Vector4(1, 1, 1, alpha);
	}
}
