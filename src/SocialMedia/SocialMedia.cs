/*
 * Wraps the Prime31 Android Facebook and Twitter plugins behind one eagerly created instance,
 * whose constructor registers plugin event handlers and then initializes both plugins. A Facebook
 * share opens a feed dialog when the session is valid and otherwise starts a login. The
 * session-opened and reauthorization handlers record which publish permissions were granted. A
 * Twitter share asks for confirmation through an alert when logged in and otherwise shows the
 * login dialog. A successful Twitter login calls PostToTwitter again, so the share carries on
 * after login.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Localization;	
		
namespace SocialMedia
{
	public sealed class SocialMedia
	{
		private SocialMedia()
		{
			Init();
		}

		/// <summary>
		/// Created during type initialization, so Init runs once before Instance can hand the
		/// object out.
		/// </summary>
		private static readonly SocialMedia instance = new SocialMedia();

		public static SocialMedia Instance {
			get {
				return instance;
			}
		}
		
		//Twitter
		private const string TW_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
		private const string TW_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
 
        //Facebook
		private string _fb_userId;
		private bool _fb_canUserUseFacebookComposer;
		private bool _fb_hasPublishPermission;
		private bool _fb_hasPublishActions;
 
		//Twitter
		private bool _tw_canUseTweetSheet;


		/// <summary>
		/// Handlers are registered before each plugin's init call. Every call to Init adds another
		/// set of event subscriptions and logs out of Facebook again.
		/// </summary>
		public void Init()
		{
			//Init Facebook
			InitFB();
			FacebookAndroid.init(true);
			
			//Init Twitter
			InitTwitter();
			TwitterAndroid.init(TW_CONSUMER_KEY, TW_CONSUMER_SECRET);
		}

		public void PostToFacebook()
		{
			Debug.Log("******Posting to Facebook:");
			Debug.Log("******description: " + LocalizationManager.getLocalizedString ("SOCIAL_MEDIA_FB_MESSAGE", "SOCIAL_MEDIA_FB_MESSAGE"));
			Debug.Log("******link: http://share.example/app");
			Debug.Log("******name: Seasons of Life Game");
			Debug.Log("******picture: http://media.example/fb_shareimage.jpg");
			Debug.Log("******caption: ");
			Debug.Log("*******--------------------------------------------");
			
			Dictionary<string,string> parms = new Dictionary<string,string>();
			parms.Add( "link", "http://share.example/app" );
			parms.Add( "name", "Seasons of Life Game" );
			parms.Add( "picture", "http://media.example/fb_shareimage.jpg" );
			parms.Add( "caption", string.Empty);
			
			
			Debug.Log("******SESSION VALID? " + FacebookAndroid.isSessionValid ());
			
			if (FacebookAndroid.isSessionValid ())
			{
				Debug.Log("******posting.....");
				// The description is added only on this branch, just before the dialog is shown.
				parms.Add( "description", EtceteraAndroid.getLocalizedString( "SOCIAL_MEDIA_FB_MESSAGE", "SOCIAL_MEDIA_FB_MESSAGE" ) );
				FacebookAndroid.showDialog( "feed", parms );
				Debug.Log("******.....done");
			}
			else
			{
				Debug.Log("*******logging to FB as session is not valid");
				// Nothing is posted on this branch, and none of the Facebook handlers in InitFB
				// repost after login, so PostToFacebook has to be called again once the session
				// opens.
				FacebookAndroid.login();
			}
		}
		
		
		public void PostToTwitter()
		{
			// This path is only logged. The status update sends text and the link, with no image.
			var screenshotPath = Application.streamingAssetsPath + @"/SocialMedia/twitter_shareimage.jpg";
			Debug.Log("tweet: " + LocalizationManager.getLocalizedString("SOCIAL_MEDIA_TWITTER_MESSAGE", "SOCIAL_MEDIA_TWITTER_MESSAGE"));
			Debug.Log("image: " + screenshotPath);
			Debug.Log("link: http://share.example/app");
			Debug.Log("--------------------------------------------");
			
			if (TwitterAndroid.isLoggedIn())
			{
				// The handler is subscribed just before the alert so that it receives this alert's
				// button press. It removes itself afterwards.
				EtceteraAndroidManager.alertButtonClickedEvent += TwitterAlertHandler;
				EtceteraAndroid.showAlert("Post to Twitter?", EtceteraAndroid.getLocalizedString( "SOCIAL_MEDIA_TWITTER_MESSAGE", "SOCIAL_MEDIA_TWITTER_MESSAGE" ), "OK", "Cancel" );
			}
			else
			{
				TwitterAndroid.showLoginDialog();
			}
		}
		
		private void TwitterAlertHandler(string button)
		{
			if (button == "OK")
			{
				// Sends the localized message followed by a space and the share link as a single
				// status.
				TwitterAndroid.postStatusUpdate(EtceteraAndroid.getLocalizedString("SOCIAL_MEDIA_TWITTER_MESSAGE", "SOCIAL_MEDIA_TWITTER_MESSAGE") + " http://share.example/app" );
			}
			else
			{
				Debug.Log("cancelled tweet action");
			}
			
			// Unsubscribes after either button, so later alerts don't post tweets and repeated
			// shares don't stack handlers.
			EtceteraAndroidManager.alertButtonClickedEvent -= TwitterAlertHandler;
		}
		
		/// <summary>
		/// On a non-null error, logs it and stops. Otherwise it dumps the result object.
		/// </summary>
		private void CompletionHandlerFB( string error, object result )
		{
			if( error != null )
			{
				Debug.LogError( error );
				return;
			}
			Utils.logObject( result );
		}
		
		private void InitFB()
		{
			Debug.Log("**** logging out of facebook");
			// Logging out at startup means the first PostToFacebook of each run finds no valid
			// session and starts a login.
			FacebookAndroid.logout();
			
			FacebookManager.graphRequestCompletedEvent += (result) => {
				Debug.Log("****** graph request" + result);
				Utils.logObject(result);
			};
			FacebookManager.loginFailedEvent += (obj) => { 
				Debug.Log("****** login failed " + obj.message); 
			};
			FacebookManager.dialogFailedEvent += (obj) => { 
				Debug.Log("****** dialog failed " + obj.message); 
			};
			FacebookManager.sessionOpenedEvent += () => {
				Debug.Log("*******fb session opened");
				Debug.Log(FacebookAndroid.getSessionPermissions());
				
				// Both flags are recomputed from the current session permissions on open and again
				// on reauthorization.
				_fb_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
				_fb_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
			};
			FacebookManager.reauthorizationSucceededEvent += () => {
				Debug.Log("********fb session reauthorize");
				Debug.Log(FacebookAndroid.getSessionPermissions());
				
				_fb_hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
				_fb_hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
			};
		}
 
		private void InitTwitter()
		{
			// Re-enters PostToTwitter. With the login now done, it takes the logged-in branch and
			// shows the confirmation alert.
			TwitterManager.loginSucceededEvent += (result) => {
				PostToTwitter();
			};

			TwitterManager.loginFailedEvent += (result) => {
				Debug.LogWarning("something went wrong logging in");
			};
		}
	}
}
