using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup that shows the last captured screenshot and offers camera-roll saving and sharing; its
/// menu-event listeners live only while the popup exists.
/// </summary>
public class SharePopup : BasePopup {

	/// <summary>
	/// Appended to the share text, between the localized message and the hash tag.
	/// </summary>
	private const string _URL					= "http://tower-game.example/play";
	private string _screenshotPath				= null;

	// GameObject
	protected GameObject _cameraRollButton		= null;
	protected GameObject _closeButton			= null;
	protected UIButtonDelegate _closeButtonDelegate	= null;
	private GameObject _screenshotObject		= null;

	/* BasePopup implementation
	----------------------------------------------*/
	protected override void _Init () {
		
		// cache the screenshot file name
		_screenshotPath	= Singleton<ScreenshotManager>.Instance.screenshotFilePath;
		
		// show the screenshot
		_ShowScreenshot();

		// add event listeners
		Singleton<EventManager>.Instance.AddEventListener( MenuEvent.CAMERA_ROLL, _HandleCameraRoll );

		// only add these event listeners if we are going to display the facebook and twitter options
		if( Singleton<SettingsManager>.Instance.useSocialFeatures ) {
			// Registered only with social features on, but _RemoveEventListeners removes these
			// whatever the setting.
			Singleton<EventManager>.Instance.AddEventListener( MenuEvent.SHARE_FACEBOOK, _HandleShareFacebook );
			Singleton<EventManager>.Instance.AddEventListener( MenuEvent.SHARE_GENERAL, _HandleShare );
			Singleton<EventManager>.Instance.AddEventListener( MenuEvent.SHARE_TWITTER, _HandleShareTwitter );
		}
		
		// find and cache UI game objects
		_cameraRollButton		= ZentaVel.FindChildByName( gameObject, "CRButton" );
		// The prefab must have children named "CRButton" and "NoButton"; the lookups are used
		// without a null check.
		_closeButton			= ZentaVel.FindChildByName( gameObject, "NoButton" );

		// add click event handlers
		_closeButtonDelegate	= _closeButton.AddComponent<UIButtonDelegate>();
		_closeButtonDelegate.OnClickEvent		+= _HandleCloseClick;
		_closeButtonDelegate.includeChildren	= true;
		
		// hide the facebook and twitter buttons
		ZentaVel.FindChildByName( gameObject, "FBButton" ).SetActive( false );
		// Hidden regardless of useSocialFeatures, so these two buttons never show, while the share
		// listeners above still react to their events.
		ZentaVel.FindChildByName( gameObject, "TwitterButton" ).SetActive( false );
		
		// dispatch event
		Singleton<EventManager>.Instance.DispatchEvent( new MenuEvent( MenuEvent.SHARE_TOWER ) );
	}

	private void OnDestroy() {

		// remove event listeners
		_RemoveEventListeners();
	}

	private void _RemoveEventListeners() {

		// Skipped when the EventManager singleton no longer exists; the click delegate below is
		// unhooked either way.
		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener( MenuEvent.CAMERA_ROLL, _HandleCameraRoll );
			Singleton<EventManager>.Instance.RemoveEventListener( MenuEvent.SHARE_FACEBOOK, _HandleShareFacebook );
			Singleton<EventManager>.Instance.RemoveEventListener( MenuEvent.SHARE_GENERAL, _HandleShare );
			Singleton<EventManager>.Instance.RemoveEventListener( MenuEvent.SHARE_TWITTER, _HandleShareTwitter );
			// This handler is not added in _Init; it otherwise removes itself only on its second
			// call.
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.CURTAIN_CLOSED, _HandleSecondCurtainClosed );
		}

		_closeButtonDelegate.OnClickEvent -= _HandleCloseClick;
	}

	/// <summary>
	/// Resizes the screenshot quad to the capture area's aspect ratio, grows the frame by the same
	/// amount, and shifts the container so the two stay aligned.
	/// </summary>
	private void _ShowScreenshot() {
		GameObject screenshotContainer			= ZentaVel.FindChildByName( gameObject, "ScreenshotContainer" );
		UISprite screenshotFrame				= ZentaVel.FindChildByName( screenshotContainer, "ScreenshotFrame" ).GetComponent<UISprite>();
		_screenshotObject						= ZentaVel.FindChildByName( screenshotContainer, "Screenshot" );

		// make screenshot frame aspect ratio match the screenshot aspect ratio
		Vector3 screenshotScale					= _screenshotObject.transform.localScale;
		// heightDif is the frame's margin over the screenshot and is kept after resizing.
		Vector3 screenshotFrameSize				= screenshotFrame.localSize;

		// cache the initial height
		float initialScreenshotHeight			= screenshotScale.y;

		// cache the initial screenshot container position
		Vector3 screenshotContainerPosition		= screenshotContainer.transform.localPosition;

		// get the difference between the height of the screen shot and frame
		float heightDif							= screenshotFrameSize.y - screenshotScale.y;

		// get an aspect ratio between the height and width of the screenshot
		float screenshotAspectRatio				= screenshotScale.y / screenshotScale.x;

		// calculate the aspect ratio of the capture area
		float captureAspectRatio				= Singleton<ScreenshotManager>.Instance.captureArea.height / Singleton<ScreenshotManager>.Instance.captureArea.width;

		// use the aspect ratios to set the scale of the screenshot
		float screenShotHeight					= captureAspectRatio / screenshotAspectRatio * screenshotScale.y;
		// Width is kept and height becomes scale.x * captureAspectRatio. Example: scale 400x300
		// with a 480x640 capture area gives 1.333 / 0.75 * 300 = 533.3.
		screenshotScale.y						= screenShotHeight;
		_screenshotObject.transform.localScale	= screenshotScale;

		// set the height of the screenshot frame
		screenshotFrameSize.y					= screenShotHeight + heightDif;
		// The int cast truncates: with a margin of 20, 533.3 + 20 gives a frame height of 553.
		screenshotFrame.height					= (int) screenshotFrameSize.y;

		// move the screenshot down by the difference in heights
		screenshotContainerPosition.y 			+= .5f * ( initialScreenshotHeight - screenShotHeight );
		// Shifts by half the height change: going from 300 to 533.3 moves the container down by
		// 116.7.
		screenshotContainer.transform.localPosition	= screenshotContainerPosition;

		// push the current screenshot to the object
		_screenshotObject.renderer.material.mainTexture	= Singleton<ScreenshotManager>.Instance.screenshot;
	}

	private void _HandleCameraRoll( BaseEvent evt ) {
		_SaveToCameraRoll();
	}

	/* Camera Roll
	----------------------------------------------*/
	private void _SaveToCameraRoll() {

		bool success = true;
		string name = "99Bricks_" + System.DateTime.Now.ToString( "MMddyy_hhmmss" );

		// save the image to the gallery
		success = EtceteraAndroid.saveImageToGallery( _screenshotPath, name );

		// show that the image was saved
		if( success ) {
			// The label changes only on success.
			UILabel buttonLabel	= _cameraRollButton.GetComponentInChildren<UILabel>();
			buttonLabel.text	= LanguageManager.Gets( "SAVED" );
		}

		// disable the camera roll button
		UIButton cameraRollButton	= _cameraRollButton.GetComponent<UIButton>();
		// Disabled even when saving failed, so the popup allows one save attempt.
		cameraRollButton.isEnabled	= false;
	}

	/* Facebook
	----------------------------------------------*/
	private void _HandleShareFacebook( BaseEvent evt ) {
		_ShareOnFacebook();
	}

	private void _ShareOnFacebook() {
	}

	/* Gerneal Sharing
	----------------------------------------------*/
	private void _HandleShare( BaseEvent evt ) {
		// Builds an Android ACTION_SEND intent with the screenshot file and share text, then opens
		// the system chooser. Android only.
		AndroidJavaClass intentClass = new AndroidJavaClass( "android.content.Intent" );
		AndroidJavaObject intent = new AndroidJavaObject( "android.content.Intent" );

		// Set Action to Share
		intent.Call<AndroidJavaObject>( "setAction", intentClass.GetStatic<string>( "ACTION_SEND" ) );

		// Create File URI
		AndroidJavaClass uriClass = new AndroidJavaClass( "android.net.Uri" );
		// Uses the path cached in _Init, so it shares the file that existed when the popup opened.
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>( "fromFile", new AndroidJavaObject( "java.io.File", _screenshotPath ) );

		// Add extras
		intent.Call<AndroidJavaObject>( "addFlags", intentClass.GetStatic<int>( "FLAG_GRANT_READ_URI_PERMISSION" ) );
		intent.Call<AndroidJavaObject>( "setType", "image/*" );
		Debug.Log( "intentClass.GetStatic<string>('EXTRA_STREAM'): " + intentClass.GetStatic<string>( "EXTRA_STREAM" ) );
		intent.Call<AndroidJavaObject>( "putExtra", intentClass.GetStatic<string>( "EXTRA_STREAM" ), uriObject );

		// Share Text
		Dictionary<string, string> textReplacements = new Dictionary<string, string>();
		// {SCORE} is the float from Score_MaxInGame in its default ToString form.
		textReplacements.Add( "{SCORE}", Singleton<VarManager>.Instance.GetVar<float>( "Score_MaxInGame" ).ToString() );
		// Text is the localized message, a space, the URL, a space, then the hash tag.
		intent.Call<AndroidJavaObject>( "putExtra", intentClass.GetStatic<string>( "EXTRA_TEXT" ),
			Singleton<LanguageManager>.Instance.GetById( "SHARE_TEXT", textReplacements ) + " "
			+ _URL + " " + Singleton<SettingsManager>.Instance.hashTag );

		// Create a Chooser
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>( "createChooser", intent, "Share Image" );

		// Launch the Chooser
		AndroidJavaClass unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		// Unity's current activity launches the chooser.
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
		currentActivity.Call( "startActivity", chooser );
	}

	/* Twitter
	----------------------------------------------*/
	private void _HandleShareTwitter( BaseEvent evt ) {
		_ShareOnTwitter();
	}

	private void _ShareOnTwitter () {

	}
	
	/* Handle Button Clicks
	----------------------------------------------*/
	private void _HandleCloseClick( BaseEvent evt ) {
		Singleton<PopupManager>.Instance._CloseTopPopup();
	}

	/* Curtain
	----------------------------------------------*/
	private void _HandleSecondCurtainClosed( BaseEvent evt ) {
		// Starting from an active screenshot, the first CURTAIN_CLOSED hides it and the next shows
		// it again and unregisters this handler.
		if( _screenshotObject.activeSelf ) {
			_screenshotObject.SetActive( false );
		} else {
			_screenshotObject.SetActive( true );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.CURTAIN_CLOSED, _HandleSecondCurtainClosed );
		}
	}
}
