/*
 * Loads the text table once when woken and keeps it across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key and language from Resources/Localization.csv: a Key column, then one column a
/// language.
/// </summary>
public class LocalizationService : MonoBehaviour
{
	public static LocalizationService LocalizationRef;

	public string Localization = "English";

	string[] Languages;
	Dictionary<string, string[]> Texts = new Dictionary<string, string[]>();

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		LocalizationRef = this;
		// Trim drops any carriage return. The header's Key cell keeps the column numbers aligned,
		// so in Key,English the English column is 1.
		string[] Lines = Resources.Load<TextAsset>("Localization").text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Languages = Lines[0].Trim().Split(',');
		for (int i = 1; i < Lines.Length; i++)
		{
			string[] Row = Lines[i].Trim().Split(',');
			Texts[Row[0]] = Row;
		}
	}

	public string GetTextByKeyWithLocalize(string Key_, string Language_)
	{
		// An unknown key or language throws.
		return Texts[Key_][Array.IndexOf(Languages, Language_)];
	}
}
