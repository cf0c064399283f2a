/*
 * Loads, caches and parses word-puzzle level data for seven languages, and converts level strings
 * to GameLevel objects and back. Each language's level list and date-keyed daily puzzles come from
 * cached text files in Unity's persistent data folder, or from lists held by JsonManager when a
 * file is missing or cannot be opened. InitAllDictionary fills the seven AllDictionary slots and
 * then starts ChangeDictionary for the saved language, which loads that language into
 * UseDictionaryList and dailyDic. DecideUseWhichDictionary replaces a language's data with a new
 * JSON array and rewrites its cache file. GetLevel derives chapter sizes and per-chapter word
 * lengths from UseDictionaryList, and LoadCurLevel and LoadData turn the player's saved level
 * index into a parsed GameLevel. The active language is the string stored in PlayerPrefs under
 * PrefKeyLan, and it defaults to English.
 */
using System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DictionaryManager 
{
	/// <summary>
	/// PlayerPrefs key for the selected language; the values below are the strings stored under it.
	/// getMessageIndex compares against its own string literals, so these values must stay equal to
	/// them, and any other value falls to the English slot 0.
	/// </summary>
	public static string PrefKeyLan = "Languages";
	public static string PrefValueEng = "English";
	public static string PrefValueGerman = "German";
	public static string PrefValueFrench = "French";
	public static string PrefValueDenmark = "Denmark";
	public static string PrefValueSweden = "Sweden";
	public static string PrefValueNorway = "Norway";
	public static string PrefValueFinland = "Finland";
	private static DictionaryManager _instance;

	//英语
	public List<string> UseDictionaryList = new List<string>();  //Level list converted from json
	public Dictionary<string, string> dailyDic = new Dictionary<string, string>(); //key:YearMonthDay, Value:wordlist for this day 
	public List<int> LevelList = new List<int>(); //the Number of each catalogue 
	public List<int> Big_Level = new List<int>(); //The last level of each catalogue
	/// <summary>
	/// Entry i is the longest answer word found in chapter i or any earlier chapter, filled by
	/// GetWordLenght after GetLevel has built LevelList.
	/// </summary>
	public List<int> WordLength = new List<int>();

	//其他语言
	public DictionaryMessage[] AllDictionary = new DictionaryMessage[7];


	
	/// <summary>
	/// Lazily creates the single shared instance on first access; it is a plain object, not a Unity
	/// component.
	/// </summary>
	public static DictionaryManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DictionaryManager();
			}
			return _instance;
		}
	}

	public GameLevel LoadCurLevel(bool isDaily)
	{
		if(isDaily){
			return LoadDailyData();
		}else{
			// Saved level index is kept per language under "CurrLevel" plus JsonManager's language
			// index; the default 0 starts a new player at the first level.
			int num = PlayerPrefs.GetInt("CurrLevel"+ JsonManager.Instance.GetLanguageIndex(), 0);
			return Instance.LoadData(num);
		}

	}

	public GameLevel LoadData(int num)
	{
		// UseDictionaryList is tried first; only when num lies beyond it does the lookup fall back
		// to the AllDictionary slot of the saved language.
		var dicList = UseDictionaryList;
		var all = AllDictionary;
		if (dicList != null && num < dicList.Count)
		{
			return DealDictionaryString(dicList[num], false);
		}
		else {
			string countrykey = PrefKeyLan;
			// Slots stay null until InitAllDictionary has run, so before that only
			// UseDictionaryList can supply a level.
			if (all[getMessageIndex(PlayerPrefs.GetString(countrykey, PrefValueEng))] != null) {
				dicList = all[getMessageIndex(PlayerPrefs.GetString(countrykey, PrefValueEng))].DictionaryList;
				Debug.Log("LoadData  dicList.count = " + dicList.Count + ", num=" + num);
				if (dicList != null && num < dicList.Count)
				{
					return DealDictionaryString(dicList[num], false);
				}
			}
		}
		// Null means neither list holds level num, and callers must handle it.
		return null;
	}
		
	public GameLevel LoadDailyData(){
		string dayString = DailyController.getTodayDateString();
		// A day with no entry, or no daily data loaded, gives null rather than another day's
		// puzzle.
		if (dailyDic == null || !dailyDic.ContainsKey(dayString))
		{
			return null;
		}

		if (!dayString.IsNullOrEmptyOrWhiteSpace()) {
			return DealDictionaryString(dailyDic[dayString], true);
		}
		else {
			string countrykey = PrefKeyLan;
			if(AllDictionary != null){
				return DealDictionaryString(AllDictionary[getMessageIndex(PlayerPrefs.GetString(countrykey, PrefValueEng))].dailyDic[dayString], true);
			}
		}
		return null;
	}


	//all dictionaryMassage
	public void InitAllDictionary() {
		// Slot order must match getMessageIndex, since every lookup and file write indexes
		// AllDictionary through it.
		AllDictionary[0] = new DictionaryMessage();
		AllDictionary[1] = new DictionaryMessage();
		AllDictionary[2] = new DictionaryMessage();
		AllDictionary[3] = new DictionaryMessage();
		AllDictionary[4] = new DictionaryMessage();
		AllDictionary[5] = new DictionaryMessage();
		AllDictionary[6] = new DictionaryMessage();
		
		AllDictionary[0].Country = PrefValueEng;
		AllDictionary[0].DictionaryList = JsonManager.Instance.dictionary;
		AllDictionary[0].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic);

		AllDictionary[1].Country = PrefValueFrench;
		AllDictionary[1].DictionaryList = JsonManager.Instance.dictionary_France;
		AllDictionary[1].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_France);

		AllDictionary[2].Country = PrefValueGerman;
		AllDictionary[2].DictionaryList = JsonManager.Instance.dictionary_Germany;
		AllDictionary[2].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Germany);

		AllDictionary[3].Country = PrefValueDenmark;
		AllDictionary[3].DictionaryList = JsonManager.Instance.dictionary_Denmark;
		AllDictionary[3].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Denmark);

		AllDictionary[4].Country = PrefValueSweden;
		AllDictionary[4].DictionaryList = JsonManager.Instance.dictionary_Sweden;
		AllDictionary[4].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Sweden);

		AllDictionary[5].Country = PrefValueNorway;
		AllDictionary[5].DictionaryList = JsonManager.Instance.dictionary_Norway;
		AllDictionary[5].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Norway);

		AllDictionary[6].Country = PrefValueFinland;
		AllDictionary[6].DictionaryList = JsonManager.Instance.dictionary_Finland;
		AllDictionary[6].dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Finland);
		// Started only after all seven slots exist, because ReadFile and readDailyFile write into
		// AllDictionary[index]; it runs on UIManager since this class derives from nothing and
		// cannot host a coroutine itself.
		UIManager.Instance.StartCoroutine(ChangeDictionary(PlayerPrefs.GetString(PrefKeyLan, PrefValueEng)));
	}

	/// <summary>
	/// Maps a stored language string to its AllDictionary slot; an unknown, empty or English value
	/// returns 0.
	/// </summary>
	int getMessageIndex(string country)
	{
		if (country == "French")
		{
			return 1;
		}
		else if (country == "German")
		{
			return 2;
		}
		else if (country == "Denmark")
		{
			return 3;
		}
		else if (country == "Sweden")
		{
			return 4;
		}
		else if (country == "Norway")
		{
			return 5;
		}
		else if (country == "Finland")
		{
			return 6;
		}
		else
		{
			return 0;
		}
	}

	//translate GameLeve to String for memory record
	/*
		for non-daily puzzle
		"word&col&row%
		w1&x1&y1&d1|w2&x2&y2&d2%
		word1|word2%
		isHaveMarkedWord"

		for dailypuzzle  
		"yyyy-MM-dd%
		word&col&row%
		w1&x1&y1&d1|w2&x2&y2&d2%
		word1|word2%
		isHaveMarkedWord%
		0&0|0&1"
	*/
	public string GameLeveLToString(GameLevel GL){
		// A level with a blank word produces an empty string instead of a record.
		if (GL.word.IsNullOrEmptyOrWhiteSpace())
			return string.Empty;
		StringBuilder sb = new StringBuilder ();
		// For example word "CAT", w 5, h 4, answers CAT at (0,0) d 1 and ACT at (1,0) d 0, extra
		// word "TA" and HaveMarkWord 0 give "CAT&5&4%CAT&0&0&1|ACT&1&0&0%TA%0".
		string thirdFormat = GL.word + "&" + GL.w + "&" + GL.h;
		//answers
		StringBuilder answerStr = new StringBuilder();
		StringBuilder extraWord = new StringBuilder();
		for (int i = 0; i < GL.wordsList.Count; i++) {
			// Only the last item is written without a trailing "|", so the list splits back into
			// exactly Count entries.
			if( i == GL.wordsList.Count - 1){
				answerStr.Append(GL.wordsList[i].word).Append("&").Append(GL.wordsList[i].x).Append("&")
					.Append(GL.wordsList[i].y).Append("&").Append(GL.wordsList[i].d);
			}else{
				answerStr.Append(GL.wordsList[i].word).Append("&").Append(GL.wordsList[i].x).Append("&")
					.Append(GL.wordsList[i].y).Append("&").Append(GL.wordsList[i].d + "|");
			}
		}
		for (int j = 0; j < GL.extraWordsList.Count; j++) {
			if( j == GL.extraWordsList.Count - 1){
				extraWord.Append(GL.extraWordsList[j]);
			}else{
				extraWord.Append(GL.extraWordsList[j]).Append("|");
			}
		}

		// A blank dailyDateStr selects the four-field layout; otherwise the date is prepended and
		// the position list appended, matching what DealDictionaryString reads with daily set to
		// true.
		if (GL.dailyDateStr.IsNullOrEmptyOrWhiteSpace()) {
			sb.Append(thirdFormat).Append("%").Append(answerStr).Append("%").Append(extraWord).Append("%").Append(GL.HaveMarkWord.ToString());
			return sb.ToString();
		} else {
			StringBuilder dailyPosSb = new StringBuilder ();
			for (int k = 0; k < GL.dailyPosList.Count; k++) {
				if( k == GL.dailyPosList.Count - 1){
					dailyPosSb.Append(GL.dailyPosList[k].x).Append("&").Append(GL.dailyPosList[k].y);
				}else{
					dailyPosSb.Append(GL.dailyPosList[k].x).Append("&").Append(GL.dailyPosList[k].y).Append("|");
				}
			}
			sb.Append(GL.dailyDateStr).Append("%").Append(thirdFormat).Append("%").Append(answerStr)
				.Append("%").Append(extraWord).Append("%").Append(GL.HaveMarkWord.ToString()).Append("%").Append(dailyPosSb);
			return sb.ToString();
		}
	}

	//translate String to GameLevel obj for loading
	public  GameLevel DealDictionaryString(string levelString,bool daily)
	{
		GameLevel gl = new GameLevel();
        // Reverses GameLeveLToString: "CAT&5&4%CAT&0&0&1%TA%0" yields word CAT, w 5, h 4, one
        // answer, extra word TA and HaveMarkWord 0.
        string[] fields = levelString.Split('%');
        // With fewer than three fields the returned GameLevel is left at its defaults.
        if (fields == null || fields.Length < 3)
			return gl;
		int dateIndex = 0;
		int wordIndex = 0;
		int answerIndex = 1;
		int extraWordIndex = 2;
		int haveMarkIndex = 3;
		int dailyPosIndex = 4;
		// In the daily layout field 0 is the date, so every other field sits one place later.
		if (daily) {
			wordIndex += 1;
			answerIndex += 1;
			extraWordIndex += 1;
			haveMarkIndex += 1;
			dailyPosIndex += 1;
		}

		if (daily) {
			gl.dailyDateStr = fields[dateIndex];
		}
		gl.word = fields[wordIndex];

		if (!string.IsNullOrEmpty (gl.word)) {
			string[] wordParts = gl.word.Split ('&');
			// With fewer than three parts gl.word keeps the whole field; a part that fails to
			// parse leaves w or h at 0.
			if (wordParts != null && wordParts.Length >= 3) {
				gl.word = wordParts [0];
				int.TryParse (wordParts [1], out gl.w);
				int.TryParse (wordParts [2], out gl.h);
			}
		}

		//answers
		gl.answers = fields[answerIndex];

		if (!string.IsNullOrEmpty(gl.answers))
		{
			var answerSs = gl.answers.Split('|');
			if (answerSs != null)
			{
				// wordsList is replaced only when the answer field is non-empty; otherwise it
				// keeps whatever GameLevel starts with.
				gl.wordsList = new List<WordStruct>();
				for(int i=0; i < answerSs.Length; i++)
				{
					WordStruct w = new WordStruct();
					var cinfo = answerSs[i].Split('&');
					// Entries with fewer than four parts are skipped, so wordsList can hold fewer
					// items than the field has "|"-separated entries.
					if(cinfo.Length < 4)
						continue;
					w.word = cinfo[0];
					int.TryParse(cinfo[1], out w.x);
					int.TryParse(cinfo[2], out w.y);
					int.TryParse(cinfo[3], out w.d);
					gl.wordsList.Add(w);
				}
			}
		}

		//extraWords
		if (fields.Length > extraWordIndex && !string.IsNullOrEmpty(fields[extraWordIndex])) {
			gl.extraWordsList = new List<string> (fields [extraWordIndex].Split ('|'));
		} else {
			// A missing or empty extra-word field gives an empty list rather than null.
			gl.extraWordsList = new List<string>();
		}

		//isHaveMarkWord
	    if (fields.Length > haveMarkIndex) {
	        // A missing or non-numeric field leaves HaveMarkWord at its default, since TryParse
	        // writes 0 on failure.
	        int.TryParse(fields[haveMarkIndex], out gl.HaveMarkWord);
	    }

		//dailyPuzzle posList
		if (fields.Length > dailyPosIndex && !string.IsNullOrEmpty(fields[dailyPosIndex])) {
			// Any non-empty position field marks the level as a daily puzzle, even if none of its
			// entries parse.
			gl.bDailyPuzzle = true;
			string[] posSs = fields[dailyPosIndex].Split('|');
			if (posSs != null) {
				gl.dailyPosList = new List<WordPosition>();
				for (int i = 0; i < posSs.Length; i++)
				{
					WordPosition p = new WordPosition();
					var cinfo = posSs[i].Split('&');
					// Only entries of exactly two parts, "x&y", become positions.
					if(cinfo.Length != 2)
						continue;
					int.TryParse(cinfo[0], out p.x);
					int.TryParse(cinfo[1], out p.y);
					gl.dailyPosList.Add(p);
				}
			}
		}

		return gl;

	}



	//save to file
    void WriteToFile(DictionaryMessage[] dicMessageArray, string country)
    {
		try{
			// Deleting first makes the FileInfo below see no file, so CreateText starts a fresh
			// file; File.Delete does not throw when the file is absent.
			File.Delete(Application.persistentDataPath + "//FileName"+ country + ".txt");
			StreamWriter writer;
			FileInfo t = new FileInfo(Application.persistentDataPath + "//FileName" + country+".txt");
			if (!t.Exists)
			{
				writer = t.CreateText();
			}
			else {
				writer = t.AppendText();
			}
			// Writes the raw JSON text kept in the slot, the same text ReadFile later parses back.
			writer.Write(dicMessageArray[getMessageIndex(country)].AllData);
			writer.Flush();
			writer.Close();
		}catch(Exception e){
			// Any I/O error is only logged, and the cache file is then not written.
			Debug.Log("dictionarymanager.writetofile error" + e.Message);
		}
    }

	void writeDailyFile(DictionaryMessage[] dicMessageArray, string country)
	{
		try{
			File.Delete(Application.persistentDataPath + "//DailyFileName"+ country + ".txt");
			StreamWriter writer;
			FileInfo t = new FileInfo(Application.persistentDataPath + "//DailyFileName" + country+".txt");
			if (!t.Exists)
			{
				writer = t.CreateText();
			}
			else {
				writer = t.AppendText();
			}
			writer.Write(dicMessageArray[getMessageIndex(country)].dailyDataStr);
			writer.Flush();
			writer.Close();
		}catch(Exception e){
			Debug.Log("dictionarymanager.writeDailyFile error" + e.Message);
		}
	}

	void ReadLocalDicFile(){
		// The bundled list is chosen by the saved language in PlayerPrefs, not by the country
		// passed to ReadFile.
		if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueFrench)
		{
           UseDictionaryList =  JsonManager.Instance.dictionary_France;
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueGerman)
		{
			UseDictionaryList = JsonManager.Instance.dictionary_Germany;
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueDenmark)
		{
			UseDictionaryList = JsonManager.Instance.dictionary_Denmark;
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueSweden)
		{
			UseDictionaryList = JsonManager.Instance.dictionary_Sweden;
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueNorway)
		{
			UseDictionaryList = JsonManager.Instance.dictionary_Norway;
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueFinland)
		{
			UseDictionaryList = JsonManager.Instance.dictionary_Finland;
		}
		else { 
			UseDictionaryList = JsonManager.Instance.dictionary;
		}

		// Chapter sizes and word lengths are rebuilt for the newly chosen list.
		GetLevel();
	}

    void ReadFile(string country)
	{
		//如果文件里没有数据，否则使用本地文件
		string filePath = Application.persistentDataPath + "//FileName"+ country + ".txt";
		StreamReader reader= null;

		// A missing file or one that cannot be opened falls back to the bundled JsonManager list.
		if (File.Exists(filePath))
		{
			try{
				reader = File.OpenText(Application.persistentDataPath + "//FileName" + country+".txt");
			}catch(Exception e){
				Debug.Log("dictionarymanager.readfile error:" + e.Message);
				ReadLocalDicFile();
				return;
			}
		}
		else
		{
			Debug.Log("ReadFile file not exist");
			ReadLocalDicFile();
			return;
		}

			var allData = reader.ReadToEnd();
			// Blank file content leaves UseDictionaryList as it was, though GetLevel still runs on
			// it.
			if (!allData.IsNullOrEmptyOrWhiteSpace()) {
				UseDictionaryList = JsonManager.Instance.getJsonArray<string>(allData);
				// The raw text is kept in the slot so WriteToFile can write the same content back.
				AllDictionary[getMessageIndex(country)].AllData = allData;

				AllDictionary[getMessageIndex(country)].DictionaryList = UseDictionaryList;
			}

			GetLevel();
			reader.Close();
			reader.Dispose();

	}

	/// <summary>
	/// Fallback for the daily cache: builds dailyDic from the saved language's bundled daily list;
	/// unlike readDailyFile it leaves the AllDictionary slot unchanged.
	/// </summary>
	void ReadLocalDailyFile(){
		if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueFrench)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_France);
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueGerman)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Germany);
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueDenmark)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Denmark);
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueSweden)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Sweden);
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueNorway)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Norway);
		}
		else if (PlayerPrefs.GetString(PrefKeyLan, PrefValueEng) == PrefValueFinland)
		{
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic_Finland);
		}
		else {
			dailyDic = convertToDailyDic(JsonManager.Instance.dailyDic);
		}
	}

	void readDailyFile(string country)
	{
		//如果文件里没有数据，否则使用本地文件
		string filePath = Application.persistentDataPath + "//DailyFileName"+ country + ".txt";
		StreamReader reader= null;

		if (File.Exists(filePath))
		{
			try{
				reader = File.OpenText(filePath);
			}catch(Exception e){
				Debug.Log("dictionarymanager.readfile error:" + e.Message);
				ReadLocalDailyFile();
				return;
			}
		}
		else
		{
			ReadLocalDailyFile();
			return;
		}

		var allData = reader.ReadToEnd();
		if (!allData.IsNullOrEmptyOrWhiteSpace()) {
			dailyDic = convertToDailyDic(JsonManager.Instance.getJsonArray<string>(allData));
			// The slot gets the same Dictionary object as dailyDic, along with the raw text for
			// writeDailyFile.
			AllDictionary[getMessageIndex(country)].dailyDataStr = allData;
			AllDictionary[getMessageIndex(country)].dailyDic = dailyDic;
		}
		reader.Close();
		reader.Dispose();

	}

	/// <summary>
	/// Takes a JSON array of level strings for one language; bDaily chooses whether it replaces
	/// that language's daily puzzles or its level list, and the result is cached to file.
	/// </summary>
	public void DecideUseWhichDictionary(string data,string country, bool bDaily)
	{
		if(data.IsNullOrEmptyOrWhiteSpace())
			return;

		var dataList = JsonManager.Instance.getJsonArray<string>(data);

		// An empty or unparsable array reloads the language from its cache file or bundled list
		// instead.
		if (dataList != null && dataList.Count != 0)
		{
			if (bDaily) {
				// dailyDic and the slot's dailyDic come from separate convertToDailyDic calls, so
				// they are distinct Dictionary objects.
				dailyDic = convertToDailyDic(JsonManager.Instance.getJsonArray<string>(data));
				AllDictionary[getMessageIndex(country)].dailyDataStr = data;
				AllDictionary[getMessageIndex(country)].dailyDic = convertToDailyDic(dataList);
				writeDailyFile(AllDictionary, country);
			}else {
				// Chapter tables are left as they were here; GetLevel recomputes them from
				// UseDictionaryList.
				UseDictionaryList = JsonManager.Instance.getJsonArray<string>(data);
				AllDictionary[getMessageIndex(country)].DictionaryList = dataList;
				AllDictionary[getMessageIndex(country)].AllData = data;
				WriteToFile(AllDictionary, country);
			}
		}
		else {
			UIManager.Instance.StartCoroutine(ChangeDictionary(country));
		}
	}
	
    public void GetLevel()
    {
		// With no list yet, the computation is deferred once by 10 seconds through Timer on
		// UIManager, and the delegate repeats it unchanged.
		if (UseDictionaryList == null)
		{
			Timer.Schedule(UIManager.Instance, 10.0f, delegate
				{
					LevelList.Clear();
					Big_Level.Clear();
					for (int i = 0; i < UseDictionaryList.Count; i++)
					{
						// A level string ending in '2' closes a chapter; if levels 4, 9 and 15 end
						// that way, Big_Level is [4, 9, 15] and LevelList becomes [5, 5, 6].
						if (UseDictionaryList[i].Length > 0 && UseDictionaryList[i][UseDictionaryList[i].Length - 1] == '2')
						{
							Big_Level.Add(i);
						}
					}
					for (int j = 0; j < Big_Level.Count; j++)
					{
						if (j == 0)
						{
							// The first chapter counts from index 0, hence the +1; later chapters
							// are the gap to the previous chapter end. Levels after the last '2'
							// belong to no chapter.
							LevelList.Add(Big_Level[j] + 1);
						}
						else
						{
							LevelList.Add(Big_Level[j] - Big_Level[j - 1]);
						}
					}
					GetWordLenght();
					return;
				});
		}
		else
		{
			LevelList.Clear();
			Big_Level.Clear();
			for (int i = 0; i < UseDictionaryList.Count; i++)
			{
				if (UseDictionaryList[i].Length > 0 && UseDictionaryList[i][UseDictionaryList[i].Length - 1] == '2')
				{
					Big_Level.Add(i);
				}
			}
			for (int j = 0; j < Big_Level.Count; j++)
			{
				if (j == 0)
				{
					LevelList.Add(Big_Level[j] + 1);
				}
				else
				{
					LevelList.Add(Big_Level[j] - Big_Level[j - 1]);
				}
			}
			GetWordLenght();
		}
	}

    void GetWordLenght()
    {
        WordLength.Clear();
        // num is never reset between chapters, so each entry is a running maximum: chapter maxima
        // 5, 4, 6 give WordLength [5, 5, 6].
        int num = 0;
        for (int i = 0; i < LevelList.Count; i++)
        {
            if (i == 0)
            {
                for (int j = 0; j < LevelList[i]; j++)
                {
                    if (GetLength(UseDictionaryList[j]) > num)
                    {
                        num = GetLength(UseDictionaryList[j]);
                    }
                }
                WordLength.Add(num);
            }
            else
            {
                // Chapter i covers indices TotalLevel(i) up to, but not including, TotalLevel(i) +
                // LevelList[i].
                for (int j = TotalLevel(i); j < TotalLevel(i) + LevelList[i]; j++)
                {
                    if (GetLength(UseDictionaryList[j]) > num)
                    {
                        num = GetLength(UseDictionaryList[j]);
                    }
                }
                WordLength.Add(num);
            }
        }
    }

    /// <summary>
    /// Index of the first level in chapter chapterIndex, the sum of all earlier chapter sizes; with
    /// LevelList [5, 5, 6], TotalLevel(2) is 10.
    /// </summary>
    int TotalLevel(int chapterIndex)
    {
        int num = 0;
        for (int i = 0; i < chapterIndex; i++)
        {
            num += LevelList[i];
        }
        return num;
    }

	int GetLength(string levelString)
    {
        List<int> list = new List<int>();
        list.Clear();
        string[] fields = levelString.Split('%');
        if (fields == null || fields.Length < 3)
        {
            return 0;
        }
        int num = 0;

        {
            // Field 1 is the answer field of the non-daily layout; the result is the length of the
            // longest answer word, so "CAT&5&4%CAT&0&0&1|HEAT&1&0&0%%0" gives 4.
            string answers = fields[1];
            if (!String.IsNullOrEmpty(answers))
            {
                string[] answerSs = answers.Split('|');
                if (answerSs != null)
                {
                    for (int i = 0; i < answerSs.Length; i++)
                    {
                        string[] array = answerSs[i].Split('&');
                        // Malformed answer entries are skipped; a string with none gives 0.
                        if (array.Length < 4)
                        {
                            continue;
                        }
                        num = array[0].Length;
                        list.Add(array[0].Length);
                    }
                }
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (num < list[i])
            {
                num = list[i];
            }
        }
        return num;
    }

    /// <summary>
    /// Both file reads run synchronously when the coroutine starts, before its first yield; the 0.1
    /// s wait follows them.
    /// </summary>
    public IEnumerator ChangeDictionary(string ChangeToWhichCountry)
    {
		ReadFile(ChangeToWhichCountry);
		readDailyFile(ChangeToWhichCountry);

		yield return new WaitForSeconds(0.1f);

	}

    /// <summary>
    /// Returns field 0, the date in the daily layout, or null when the string has fewer than three
    /// fields.
    /// </summary>
    public static string getDailyDateString(string levelString)
    {
        string[] array = levelString.Split('%');
        if (array == null || array.Length < 3)
        {
            return null;
        }
        return array[0];
    }

    public static Dictionary<string, string> convertToDailyDic(List<string> strList)
    {
        // A list that IsNullOrEmpty reports as null or empty gives null rather than an empty
        // dictionary.
        if (strList.IsNullOrEmpty())
        {
            return null;
        }

        Dictionary<string, string> dic = new Dictionary<string, string>();
        for (int i = 0; i < strList.Count; i++)
        {
            string str = getDailyDateString(strList[i]);
            // Strings without a date are skipped, and for a repeated date only the first entry is
            // kept.
            if (str != null && !dic.ContainsKey(str))
            {
                dic.Add(str, strList[i]);
            }
        }
        return dic;
    }
}
