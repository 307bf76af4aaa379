/*
 * Holds a string id that is set once at construction.
 */
using UnityEngine;

public class DataItem {
	private string _id;
	public string id {
		get {
			return this._id;
		}
	}

	public DataItem(string idIn) {
		this._id = idIn;
	}
}
