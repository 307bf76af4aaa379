/*
 * Keeps a table of localized strings by id, filled either from an XML resource by LoadLanguage or
 * directly by RegisterLanguage. GetById returns a string after applying global and then per-call
 * text replacements, or a %id% placeholder when the id is unknown. Ids registered with saveOrder
 * are remembered in order so OutputXML can write them back out as lookup elements.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LanguageManager : Singleton<LanguageManager> {
	public const string SELECTED_LANGUAGE_VAR_NAME = "SELECTED_LANGUAGE";
	
	private Dictionary<string, string> _langStrings = new Dictionary<string, string>();
	private Dictionary<string, string> _globalReplacements = new Dictionary<string, string>();
	private List<string> _languageIDOrder = new List<string>();
	
	private void Start() {
		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	public void InitVars() {
		Singleton<VarManager>.Instance.RegisterVar<string>(new VarData<string>(LanguageManager.SELECTED_LANGUAGE_VAR_NAME, string.Empty));
	}

	public void RegisterGlobalReplacements(Dictionary<string,string> replacements) {
		foreach (string key in replacements.Keys) {
			// Dictionary.Add throws if a key is already registered, so each replacement key can be
			// added only once.
			this._globalReplacements.Add(key, replacements[key]);
		}
	}

	public void LoadLanguage(string language) {
		Debug.Log("Loading Language [" + language + "]");

		// A missing resource leaves langAsset null, so reading its text throws.
		TextAsset langAsset = (TextAsset)Resources.Load("Language/" + language);
		XmlDocument langXML = new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the XML are not fetched.
		langXML.XmlResolver = null;
		// Load the lookup strings from an XML file
		langXML.LoadXml(langAsset.text);
		XmlNodeList langNodes = langXML.SelectNodes("/language/lookup");
		foreach(XmlNode langNode in langNodes) {
			if(langNode["translation"] != null) {
				// Literal backslash-n sequences in the file become real newlines. Loaded strings
				// skip the order list and duplicate warnings, so loading a second language
				// overwrites shared ids silently.
				this.RegisterLanguage(langNode["key"].InnerText, langNode["translation"].InnerText.Replace("\\n", "\n"), false, true);
			}
			else {
				this.RegisterLanguage(langNode["key"].InnerText, string.Empty, false, true);
			}
		}
		Singleton<VarManager>.Instance.SetVar<string>(LanguageManager.SELECTED_LANGUAGE_VAR_NAME, language);
	}
	
	public static string GetUniqueCharacters() {
		return "";
	}
	
	public string GetById(string id) {
		return this.GetById(id, null);
	}
	
	public string GetById(string id, Dictionary<string,string> replacements) {
		if(this._langStrings.ContainsKey(id)) {
			string result = this._langStrings[id];
			foreach(string key in this._globalReplacements.Keys) {
				// Global replacements run first, so per-call replacements see their output; e.g.
				// "Hi NAME" with NAME mapped to "Bob" yields "Hi Bob".
				result = result.Replace(key, this._globalReplacements[key]);
			}
			if(replacements != null) {
				foreach(string key in replacements.Keys) {
					result = result.Replace(key, replacements[key]);
				}
			}
			return result;
		}
		Debug.LogWarning(id + " does not exist in the LanguageManager");
		return "%" + id + "%";
	}
	
	public bool HasId(string id) {
		return this._langStrings.ContainsKey(id);
	}
	
	public static string Gets(string id) {
		return LanguageManager.Instance.GetById(id);
	}
	
	public void RegisterLanguage(string id, string text, bool saveOrder = true, bool ignoreWarnings = false) {
		if(!ignoreWarnings && this._langStrings.ContainsKey(id)) {
			Debug.LogWarning("Duplicate! Language ID [" + id + "] was previously registered with the content \"" + this._langStrings[id] + "\", it will be replaced by content \"" + text + "\"!");
		}
		if(saveOrder) {
			// Registering the same id twice with saveOrder adds it twice, so OutputXML writes two
			// lookups, both with the latest text.
			this._languageIDOrder.Add(id);
		}
		this._langStrings[id] = text;
	}
	
	public string OutputXML() {
		string xml = string.Empty;
		
		foreach(string id in this._languageIDOrder) {
			string text = this._langStrings[id];
			text = text.Replace("\n", "\\n");
			xml += "<lookup>\n\t<key>" + id + "</key>\n\t<translation>" + text + "</translation>\n</lookup>\n";
		}
		
		// Clears the order list, so a second call returns only ids registered since.
		this._languageIDOrder = new List<string>();
		
		return xml;
	}
}
