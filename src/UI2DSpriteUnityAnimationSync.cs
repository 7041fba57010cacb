/*
 * Each frame, also in edit mode, removes the UI2DSprite from its panel and adds it again whenever
 * its sprite changes to a new non-null one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UI2DSpriteUnityAnimationSync : MonoBehaviour
{
	[SerializeField]
	UI2DSprite uiSprite;

	Sprite cachedSprite;

	void Update()
	{
		if (cachedSprite != uiSprite.sprite2D && uiSprite.sprite2D != null)
		{
			cachedSprite = uiSprite.sprite2D;
			uiSprite.RemoveFromPanel();
			uiSprite.CreatePanel();
		}
	}
}
