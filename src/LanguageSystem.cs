/*
 * Loads a text resource of translations and returns the phrase for a key in the language saved
 * under the PlayerPrefs key "selectedLang". Awake splits the file into lines and collects the
 * language codes from tags that match <..?.>, meaning two or three characters between angle
 * brackets. Init then works out the line range of the selected language. takeData reruns Init on
 * every call so that a newly saved language takes effect. CalculateData then finds the key line
 * inside that range and keeps the text between its first and last double quotes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
public class LanguageSystem : MonoBehaviour {
	private string[] LinesS;
	private List<string> Languages = new List<string>(); 
	private List<string> Lines = new List<string>(); 
	private List<int> Ranking = new List<int>(); 
	private string LangSystemPath = "LanguageSystem";
	private static int WordCount = 34;
	private int blockStart,blockEnd;
	private string NewWord,selectedLang;
	
	void Awake () {
		
		TextAsset Text = Resources.Load (LangSystemPath) as TextAsset;
		LinesS = Text.text.Split('\n');
		foreach (string Line in LinesS) {
			Lines.Add (Line);
		}
		
		//START:REGEX PART
		string EntireText = Text.text;
		// Languages are listed in the order their tags appear, and Init uses that order to place
		// each language block.
		string pattern = @"<..?.>";
		Regex regex = new Regex (pattern);
		MatchCollection matches = regex.Matches (EntireText);
		foreach (Match match in matches) {
			string DirtyStrings = match.Value;
			DirtyStrings = DirtyStrings.Replace("<",string.Empty);
			DirtyStrings = DirtyStrings.Replace(">",string.Empty);
			Languages.Add (DirtyStrings);
		}
		//END:REGEX PART
		
		for (int i = 0; i < Languages.Count; i++) {
			foreach (string Line in Lines) {
				if (Line.Contains("<" + Languages[i] + ">")){
					Ranking.Add (Lines.IndexOf (Line));
				}
			}	
		}
		Init ();
	}
	void Init () {
		// An unknown language leaves blockStart and blockEnd as they were. At first both are 0,
		// so no line falls in range.
		selectedLang = PlayerPrefs.GetString ("selectedLang");
		foreach  (string language in Languages) {
			if (language == selectedLang) {
				// Each language block spans WordCount+2 = 36 lines. For the second language,
				// blockStart = 36 and blockEnd = 71, so lines 37 to 70 are searched.
				blockStart = Languages.IndexOf (language) * (WordCount + 2);
				blockEnd = blockStart + WordCount + 1;
			}
		}
	}
	public string takeData (string word) {
		Init ();
		foreach (string line in Lines) {
			if (line.Contains ("[" + word + "]")) {
				CalculateData (word);
			}
		}
		// If the key has no line in the block, NewWord keeps the result of an earlier call, or
		// null before any hit.
		return NewWord;
	}
	void CalculateData (string value) {
		foreach (string line in Lines) {
			if (line.Contains ("[" + value + "]")) {
				int WordIndex = Lines.IndexOf (line, blockStart + 1);
				if (WordIndex > blockStart && WordIndex < blockEnd ){
					string TempString = Lines[WordIndex];
					// For example, a line [GARAGE] "Garage" yields Garage.
					NewWord = TempString.Substring (TempString.IndexOf ("\"") + 1 ,TempString.LastIndexOf ("\"") - TempString.IndexOf ("\"") - 1);
				}
			}
		}
	}
}
