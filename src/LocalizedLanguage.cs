/*
 * Holds per-language string tables read from binary-serialized dictionaries and answers lookups
 * from the table of the current language code. The lazily created singleton loads all seven
 * tables, then selects the code saved in PlayerPrefs or, on first run, the device language, which
 * it saves. Setting Language swaps curDict, and GetLocalStr reads from it. Serialize writes a
 * table as a .bytes file under RootPath. Deserialize reads it back from a Resources TextAsset on
 * Android and iOS, or from the file under RootPath elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;

public class LocalizedLanguage
{
    private static LocalizedLanguage instance = null;

    public static LocalizedLanguage Instance
    {
        get
        {

                        if (instance == null)
            {
                LocalizedLanguage language = new LocalizedLanguage();
                // Any failure to load a table propagates out of this getter, and the next access
                // tries again.
                language.enDict = LocalizedLanguage.Deserialize("en");
                language.deDict = LocalizedLanguage.Deserialize("de");
                language.frDict = LocalizedLanguage.Deserialize("fr");
                language.daDict = LocalizedLanguage.Deserialize("da");
                language.fiDict = LocalizedLanguage.Deserialize("fi");
                language.svDict = LocalizedLanguage.Deserialize("sv");
                language.nbDict = LocalizedLanguage.Deserialize("nb");
                
                // Must follow the loads above, because the Language setter copies a dictionary
                // reference; running it earlier would leave curDict null.
                language.SetupCurrentLanguage();
                instance = language;
            }
            return instance;
        }
    }

    /// <summary>
    /// Also the fallback table for any code the Language setter does not recognise.
    /// </summary>
    Dictionary<string, string> enDict   = null;

    Dictionary<string, string> deDict   = null;
    Dictionary<string, string> frDict   = null;
    Dictionary<string, string> daDict   = null;
    Dictionary<string, string> fiDict   = null;
    Dictionary<string, string> svDict   = null;
    Dictionary<string, string> nbDict   = null;


    /// <summary>
    /// Default only; Instance replaces it through the setter before the singleton is returned.
    /// </summary>
    private string languageCode     = "en";
    public string Language
    {
        get
        {
            return this.languageCode;
        }
        set
        {
            // The code is stored as given even when unknown, so setting "ja" keeps Language ==
            // "ja" while lookups read enDict.
            this.languageCode = value;
            switch (this.languageCode) 
            {
                case "de":
                    this.curDict = this.deDict;
                    break;
                case "fr":
                    this.curDict = this.frDict;
                    break;
                case "en":
                    this.curDict = this.enDict;
                    break;
                case "da":
                    this.curDict = this.daDict;
                    break;
                case "fi":
                    this.curDict = this.fiDict;
                    break;
                case "sv":
                    this.curDict = this.svDict;
                    break;
                case "nb":
                    this.curDict = this.nbDict;
                    break;
                default:
                    this.curDict = this.enDict;
                    break;
            }
        }
    }

    void SetupCurrentLanguage()
    {
        // An empty stored value is treated the same as no stored value and triggers detection
        // again.
        string languageCode = PlayerPrefs.GetString("LocalizedLanguage_InitLanguage", string.Empty);
        if (languageCode == string.Empty)
        {
            languageCode = FTNativeUtil.GetNativeLanguageCode();
            // Written only here, so later changes through the Language setter are not persisted
            // and the next launch starts from this first code.
            PlayerPrefs.SetString("LocalizedLanguage_InitLanguage", languageCode);
        }

        this.Language = languageCode;
    }

    /// <summary>
    /// Returns defStr when no table is selected, the key is null or the key is absent. A found
    /// value has each literal backslash-n pair turned into a newline: stored text A\nB comes back
    /// as "A", a line break, then "B".
    /// </summary>
    public string GetLocalStr(string key, string defStr = "")
    {
        if (this.curDict == null || key == null)
            return defStr;

        string value;
        if (this.curDict.TryGetValue(key, out value))
        {
            return value.Replace("\\n", "\n");
        }

        return defStr;
    }

    
    
    /// <summary>
    /// Folder of the .bytes tables per platform: Raw/Language under the data path on iOS, a jar URL
    /// into the APK's assets on Android, and Resources/Language under Application.dataPath
    /// elsewhere.
    /// </summary>
    static string RootPath
    {
        get
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Application.dataPath + "/Raw/Language/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return "jar:file://" + Application.dataPath + "!/assets/Language/";
            }
            else
            {
                return Application.dataPath + "/Resources/Language/";
            }
        }
        
    }

	/// <summary>
	/// Writes dic with BinaryFormatter to RootPath + name + ".bytes", creating the folder when
	/// absent or deleting an existing file first. Serialization errors are written to the console
	/// and rethrown, and the stream is closed in every case.
	/// </summary>
	public static void Serialize(Dictionary<string, string> dic, string name)
    {
		string filePath = RootPath + name + ".bytes";

        if (!Directory.Exists(RootPath))
        {
            Directory.CreateDirectory(RootPath);
        }
		else if (File.Exists(filePath))
        {
			File.Delete(filePath);
        }

        FileStream fileSteam = new FileStream(filePath, FileMode.Create);
		Debug.Log(filePath);
        BinaryFormatter formatter = new BinaryFormatter();

        try
        {
            formatter.Serialize(fileSteam, dic);
        }
        catch (SerializationException e)
        {
            Console.WriteLine("Failed to serialize. Reason: " + e.Message);
            throw;
        }
        finally
        {
            fileSteam.Close();
        }
    }
    
    /// <summary>
    /// On Android and iOS the table is loaded through Resources as the TextAsset
    /// "Language/&lt;name&gt;", so it must sit in a Resources/Language folder of the build; other
    /// platforms open RootPath + name + ".bytes" directly. Serialization errors are logged and
    /// rethrown.
    /// </summary>
    public static Dictionary<string, string> Deserialize(string name)
    {
		Dictionary<string, string> dic = null;

		string filePath = "Language/" + name;

        if (Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer)
        {
			filePath = "Language/" + name;
			TextAsset ta = Resources.Load(filePath) as TextAsset;
            try
            {
                MemoryStream fileSteam = new MemoryStream(ta.bytes);
                BinaryFormatter formatter = new BinaryFormatter();

				dic = (Dictionary<string, string>)formatter.Deserialize(fileSteam);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                // The asset is released after parsing, since the built dictionary no longer needs
                // it.
                Resources.UnloadAsset(ta);
            }
        }
        else
        {
			filePath = RootPath + name + ".bytes";
            FileStream fileSteam = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();

				dic = (Dictionary<string, string>)formatter.Deserialize(fileSteam);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                fileSteam.Close();
            }
        }

		foreach (KeyValuePair<string, string> kv in dic)
        {
        }

		return dic;
    }


    static Dictionary<string, int> ky;


    /// <summary>
    /// Table read by GetLocalStr; null until Language is first set, which Instance does through
    /// SetupCurrentLanguage.
    /// </summary>
    Dictionary<string, string> curDict = null;
};
