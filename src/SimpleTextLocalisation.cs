/*
 * At start, and only when the system language is Russian, replaces this object's Text content with
 * the serialized text and applies the serialized font and style (bold by default).
 */
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class SimpleTextLocalisation : MonoBehaviour
{
	[SerializeField][TextArea()]
	private string _localeText;
	[SerializeField]
	private Font m_Font;
	[SerializeField]
	private FontStyle m_Style = FontStyle.Bold;

	void Start()
	{
		if (Application.systemLanguage != SystemLanguage.Russian)
		{
			return;
		}

		Text messageText = gameObject.GetComponent<Text>();

		messageText.font = m_Font;
		messageText.fontStyle = m_Style;

		messageText.text = _localeText;
	}
}
