/*
 * Exposes an authentication result event and flags for failed sign-in and for an unavailable
 * service.
 */
using System;

public interface IOnlineLeaderboardManager {
	event Action<bool> AuthenticationResult;

	bool authenticationFailed { get; }
	bool serviceUnavailable { get; }
}
