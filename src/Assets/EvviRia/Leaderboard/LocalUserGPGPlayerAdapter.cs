/*
 * Wraps a GPGPlayerInfo as Unity's ILocalUser: id and userName come from the player info, and
 * every other member returns a fixed value. authenticated is always false, and Authenticate and
 * LoadFriends call back with false at once, so this object does not report sign-in state.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class LocalUserGPGPlayerAdapter : IUserProfile, ILocalUser {
	
	private GPGPlayerInfo _playerInfo;

	public LocalUserGPGPlayerAdapter(GPGPlayerInfo playerInfo) {
		_playerInfo = playerInfo;
	}

	public string id {
		get {return _playerInfo.playerId;}
	}

	public Texture2D image {
		get {return null;}
	}

	public bool isFriend {
		get {return false;}
	}

	public UserState state {
		get {return UserState.Online;}
	}

	public string userName {
		get {return _playerInfo.name;}
	}

	public bool authenticated {
		get {return false;}
	}

	public IUserProfile[] friends {
		get {return null;}
	}

	public bool underage {
		get {return false;}
	}

	public void Authenticate(Action<bool> callback) {
		callback(false);
	}
	
	public void LoadFriends(Action<bool> callback) {
		callback(false);
	}
}
