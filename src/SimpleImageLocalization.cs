/*
 * When the system language is Russian, sets the override sprite of this object's Image at start;
 * otherwise does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class SimpleImageLocalization : MonoBehaviour
{
	[SerializeField]
	private Sprite _overrideSprite;

	void Start()
	{
		if (Application.systemLanguage != SystemLanguage.Russian)
		{
			return;
		}

		Image image = gameObject.GetComponent<Image>();

		image.overrideSprite = _overrideSprite;
	}
}
