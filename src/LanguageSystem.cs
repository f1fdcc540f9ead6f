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
	private int d1,d2;
	private string NewWord,availableLang;
	
	void Awake () {
		
		TextAsset Text = Resources.Load (LangSystemPath) as TextAsset;
		LinesS = Text.text.Split('\n');
		foreach (string Line in LinesS) {
			Lines.Add (Line);
		}
		
		//START:REGEX PART
		string EntireText = Text.text;
		// Matches two or three characters between angle brackets anywhere in the file.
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
		// An unknown language leaves d1 and d2 as they were. At first both are 0, so no line falls
		// in range.
		availableLang = PlayerPrefs.GetString ("selectedLang");
		foreach  (string branch in Languages) {
			if (branch == availableLang) {
				// Each language block spans WordCount+2 = 36 lines. For the second language, d1 =
				// 36 and d2 = 71, so lines 37 to 70 are searched.
				d1 = Languages.IndexOf (branch) * (WordCount + 2);
				d2 = d1 + WordCount + 1;
			}
		}
	}
	public string takeData (string word) {
		Init ();
		foreach (string branch in Lines) {
			if (branch.Contains ("[" + word + "]")) {
				CalculateData (word);
			}
		}
		// When no line in range matches, the previous result is returned.
		return NewWord;
	}
	void CalculateData (string value) {
		foreach (string branch in Lines) {
			if (branch.Contains ("[" + value + "]")) {
				int WordIndex = Lines.IndexOf (branch, d1 + 1);
				if (WordIndex > d1 && WordIndex < d2 ){
					string TempString = Lines[WordIndex];
					// Takes the text between the first and last double quote on the line.
					NewWord = TempString.Substring (TempString.IndexOf ("\"") + 1 ,TempString.LastIndexOf ("\"") - TempString.IndexOf ("\"") - 1);
				}
			}
		}
	}
}
