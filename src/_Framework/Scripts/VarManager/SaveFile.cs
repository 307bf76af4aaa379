using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

/*
 * The save file of the SaveDataManager: var values by name, kept with their type,
 * stored as XML in Application.persistentDataPath.
 * <SaveData><Var name="Coins" type="int">120</Var>...</SaveData>
 */
public class SaveFile {
	public const string FILE_NAME = "SaveData.xml";

	private Dictionary<string, object> _vars = new Dictionary<string, object>();

	public string path {
		get {
			return Path.Combine(Application.persistentDataPath, SaveFile.FILE_NAME);
		}
	}

	public bool HasVar(string varName) {
		return this._vars.ContainsKey(varName);
	}

	public object GetVar(string varName) {
		return this._vars[varName];
	}

	// val is an int, float, bool or string
	public void SetVar(string varName, object val) {
		this._vars[varName] = val;
	}

	public void Write() {
		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement("SaveData");
		doc.AppendChild(root);
		foreach(KeyValuePair<string, object> pair in this._vars) {
			XmlElement element = doc.CreateElement("Var");
			element.SetAttribute("name", pair.Key);
			element.SetAttribute("type", SaveFile._TypeName(pair.Value));
			element.InnerText = SaveFile._ToString(pair.Value);
			// "" as <Var/>: the indented file would fill an empty text with whitespace
			element.IsEmpty = element.InnerText.Length == 0;
			root.AppendChild(element);
		}

		try {
			Directory.CreateDirectory(Application.persistentDataPath);
			doc.Save(this.path);
		}
		catch(Exception e) {
			Debug.LogError("SaveFile: could not write " + this.path + ": " + e.Message);
		}
	}

	// Returns false, holding nothing, when there is no file or it can't be read
	public bool Read() {
		this._vars.Clear();
		if(!File.Exists(this.path)) {
			return false;
		}

		Dictionary<string, object> vars = new Dictionary<string, object>();
		try {
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.PreserveWhitespace = true;
			doc.Load(this.path);
			foreach(XmlElement element in doc.DocumentElement.GetElementsByTagName("Var")) {
				vars[element.GetAttribute("name")] = SaveFile._Parse(element.GetAttribute("type"), element.InnerText);
			}
		}
		catch(Exception e) {
			Debug.LogWarning("SaveFile: could not read " + this.path + ": " + e.Message);
			return false;
		}

		this._vars = vars;
		return true;
	}

	// Forgets the values and removes the file
	public void Clear() {
		this._vars.Clear();
		if(File.Exists(this.path)) {
			File.Delete(this.path);
		}
	}

	private static string _TypeName(object val) {
		if(val is int) {
			return "int";
		}
		if(val is float) {
			return "float";
		}
		if(val is bool) {
			return "bool";
		}
		return "string";
	}

	private static string _ToString(object val) {
		if(val is float) {
			return ((float)val).ToString("R", CultureInfo.InvariantCulture);
		}
		return Convert.ToString(val, CultureInfo.InvariantCulture);
	}

	private static object _Parse(string type, string text) {
		if(type == "int") {
			return int.Parse(text, CultureInfo.InvariantCulture);
		}
		if(type == "float") {
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
		if(type == "bool") {
			return bool.Parse(text);
		}
		if(type == "string") {
			return text;
		}
		throw new FormatException("unknown type " + type);
	}
}
