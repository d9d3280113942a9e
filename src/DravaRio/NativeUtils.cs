/*
 * Bridges Unity code to Java classes on Android through AndroidJavaClass and AndroidJavaObject.
 * Most methods open the support or app-info class, fetch the current activity from UnityPlayer
 * when the Java method needs it, call one static method and release each Java handle in using
 * blocks. String getters go through GetNativeAndroidStringValue, which turns any exception into
 * its message text, and most of them can URL-escape the result. DialogConfig is turned into JSON
 * for the alert call.
 */
using UnityEngine;
using System.Text;
namespace DravaRio
{

	public class NativeUtils
	{
		/// <summary>
		/// These are starting capacities for StringBuilder only and do not limit how long the
		/// returned strings can be.
		/// </summary>
		private const int LENGTH_32 = 32;
		private const int LENGTH_64 = 64;
		private const int LENGTH_256 = 256;

		/// <summary>
		/// Fully qualified Java class names that AndroidJavaClass resolves at call time, so a class
		/// renamed on the Java side must be renamed here as well.
		/// </summary>
		private const string ANDROID_CLASS_UNITY_PLAYER = "com.unity3d.player.UnityPlayer";
		private const string ANDROID_CLASS_ADVERTISING_ID_CLIENT = "com.google.android.gms.ads.identifier.AdvertisingIdClient";
		private const string ANDROID_CLASS_NATIVE_APP_INFO = "com.dravario.unitytools.NativeAppInfo";
		private const string ANDROID_CLASS_UNITY_SUPPORT = "com.dravario.unitytools.UnitySupport";
		/// <summary>
		/// Java method names, each of which must match a static method on the class it is called
		/// on, with the argument list used here.
		/// </summary>
		private const string ANDROID_METHOD_UNITY_READY = "setUnityIsReady";
		private const string ANDROID_METHOD_TRACKING_READY = "setTrackingIsReady";
		private const string ANDROID_METHOD_GET_ANDROID_ID = "getAndroidId";
		private const string ANDROID_METHOD_GET_PACKAGE_NAME = "getPackageName";
		private const string ANDROID_METHOD_GET_VERSION_NAME = "getVersionName";
		private const string ANDROID_METHOD_GET_VERSION_CODE = "getVersionCode";
		private const string ANDROID_METHOD_CRASH_OUT_OF_RANGE = "crashWithOutOfRange";
		private const string ANDROID_METHOD_SHOW_ALERT = "showAlert";
		private const string ANDROID_METHOD_REGISTER_WITH_GCM = "registerWithGcm";
		private const string ANDROID_METHOD_SET_CUSTOM_PUSH_ICON = "setNotificationsIconResourceName";
		private const string ANDROID_METHOD_SET_CUSTOM_PUSH_SOUND = "setNotificationsSoundResourceName";
		private const string ANDROID_METHOD_SCHEDULE_LOCAL_NOTIF = "scheduleLocalNotification";
		private const string ANDROID_METHOD_CLEAR_ALL_LOCAL_NOTIFS = "clearAllLocalNotifications";
		private const string ANDROID_METHOD_CANCEL_ALL_LOCAL_NOTIFS = "cancelAllLocalNotifications";
		private const string ANDROID_METHOD_CANCEL_LOCAL_NOTIF = "cancelLocalNotification";
		private const string ANDROID_METHOD_GET_COMPLETE_DEVICE_DATA = "getCompleteDeviceInfo";

		/// <summary>
		/// Calls a static Java method that takes the current activity and returns a string. On any
		/// failure, such as a class that can't be found, result becomes the exception's message, so
		/// callers receive that text in place of a value.
		/// </summary>
		private static string GetNativeAndroidStringValue(string methodName)
		{
			string result = string.Empty;
			try
			{
				// The using blocks release the Java references even when the call throws.
				using (AndroidJavaClass pluginClass = new AndroidJavaClass(ANDROID_CLASS_NATIVE_APP_INFO))
				{
					using (AndroidJavaClass playerClass = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
					{
						using AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
						result = pluginClass.CallStatic<string>(methodName, activity);
					}
						
				}
			}
			catch (System.Exception e)
			{
				result = e.Message;
			}
			
			return result;
		}

		/// <summary>
		/// Always URL-escaped, unlike the getters below that take an escape flag.
		/// </summary>
		public static string GetAndroidID()
		{
			var bld = new StringBuilder(LENGTH_32);

			bld.Append (WWW.EscapeURL (GetNativeAndroidStringValue (ANDROID_METHOD_GET_ANDROID_ID)));
			return bld.ToString ();
		}
		
		/// <summary>
		/// Returns the Java string as it is, without URL escaping.
		/// </summary>
		public static string GetCompleteAndroidDeviceInfo()
		{
			var bld = new StringBuilder ();
			bld.Append (GetNativeAndroidStringValue (ANDROID_METHOD_GET_COMPLETE_DEVICE_DATA));
			return bld.ToString ();
		}

		public static string GetIosVersion(bool escape = true)
		{
			var bld = new StringBuilder(LENGTH_32);

			return (escape) ? WWW.EscapeURL(bld.ToString()) : bld.ToString();
		}

		public static string GetIosDeviceFamily(bool escape = true)
		{
			var bld = new StringBuilder(LENGTH_32);

			return (escape) ? WWW.EscapeURL(bld.ToString()) : bld.ToString();
		}

		public static void UnityIsReady()
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_UNITY_READY);		// Call is explicit so it works with ProGuard (if used)
			}
		}

		/// <summary>
		/// Returns string.Empty once the Java call completes, and a Java exception reaches the
		/// caller because nothing here catches it.
		/// </summary>
		public static string TrackingIsReady()
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_TRACKING_READY);		// Call is explicit so it works with ProGuard (if used)
				return string.Empty;
			}			
		}

		/// <summary>
		/// When the helper fails, it is the exception message, not a version, that gets escaped and
		/// returned.
		/// </summary>
		public static string GetAppVersion(bool escape = true)
		{
			var bld = new StringBuilder(LENGTH_32);
			bld.Append (GetNativeAndroidStringValue (ANDROID_METHOD_GET_VERSION_NAME));
			return (escape) ? WWW.EscapeURL(bld.ToString()) : bld.ToString();
		}

		public static string GetAppBuildNumber(bool escape = true)
		{
			var bld = new StringBuilder(LENGTH_32);
			bld.Append (GetNativeAndroidStringValue (ANDROID_METHOD_GET_VERSION_CODE));
			return (escape) ? WWW.EscapeURL(bld.ToString()) : bld.ToString();
		}

		public static string GetBundleId(bool escape = true)
		{
			var bld = new StringBuilder(LENGTH_64);
			bld.Append (GetNativeAndroidStringValue (ANDROID_METHOD_GET_PACKAGE_NAME));
			return (escape) ? WWW.EscapeURL(bld.ToString()) : bld.ToString();
		}

		public static bool GetPushNotificationsEnabled()
		{
			return true;
		}

		public static bool IsTestflightBuild()
		{
			return false;
		}

		/// <summary>
		/// Gets the advertising ID info object through the current activity and returns its ID. The
		/// call blocks the calling thread until Java answers, and any failure is logged and returns
		/// string.Empty, unlike the helper above, which returns the message.
		/// </summary>
		public static string GetGoogleAdvertisingIdSynchronous()
		{
			try
			{
				using AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER);
				using AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				using AndroidJavaClass client = new AndroidJavaClass(ANDROID_CLASS_ADVERTISING_ID_CLIENT);
				// info is disposed when the method exits, after rval has been read from it.
				using var info = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", activity);
				var rval = info.Call<string>("getId").ToString();
				
				Debug.Log("GetGoogleAdvertisingIdSynchronous Got GAID: " + rval);
				return rval;
			}
			catch (System.Exception e)
			{
				Debug.Log("Could not retrieve GAID: " + e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Nothing catches here, so a Java exception reaches the caller as an AndroidJavaException.
		/// </summary>
		public static void RegisterWithGcm(string senderId)
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_REGISTER_WITH_GCM, senderId);		// Call is explicit so it works with ProGuard (if used)
			}
		}

		public static void SetCustomPushNotificationIconResource(string resourceName)
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_SET_CUSTOM_PUSH_ICON, resourceName);		// Call is explicit so it works with ProGuard (if used)
			}
		}

		public static void SetCustomPushNotificationSoundResource(string resourceName)
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_SET_CUSTOM_PUSH_SOUND, resourceName);		// Call is explicit so it works with ProGuard (if used)
			}
		}

		/// <summary>
		/// Passes the activity, title, message and delay in seconds, and returns the int the Java
		/// method gives back, which replaces the initial 0 whenever the call completes.
		/// </summary>
		public static int ScheduleLocalNotification(string title, string message, int delayInSeconds)
		{
			int rval = 0;

			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				using (AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
				{
					using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						rval = support.CallStatic<int>(ANDROID_METHOD_SCHEDULE_LOCAL_NOTIF, activity, title, message, delayInSeconds);
					}
				}
			}

			return rval;
		}

		/// <summary>
		/// Calls a different Java method from CancelAllLocalNotifications, and both pass only the
		/// activity.
		/// </summary>
		public static void ClearAllLocalNotifications()
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				using (AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
				{
					using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						support.CallStatic(ANDROID_METHOD_CLEAR_ALL_LOCAL_NOTIFS, activity);
					}
				}
			}
		}

		public static void CancelAllLocalNotifications()
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				using (AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
				{
					using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						support.CallStatic(ANDROID_METHOD_CANCEL_ALL_LOCAL_NOTIFS, activity);
					}
				}
			}
		}

		/// <summary>
		/// notifId is passed through unchanged, together with the activity.
		/// </summary>
		public static void CancelLocalNotification(int notifId)
		{
			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				using (AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
				{
					using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						support.CallStatic(ANDROID_METHOD_CANCEL_LOCAL_NOTIF, activity, notifId);
					}
				}
			}
		}

		/// <summary>
		/// JsonUtility writes the public fields of DialogConfig as JSON keys by their names, so
		/// those names are what the Java alert code reads.
		/// </summary>
		public static void ShowNativeAlert(DialogConfig config)
		{
			string jsonConfig = JsonUtility.ToJson(config);

			using (AndroidJavaClass support = new AndroidJavaClass(ANDROID_CLASS_UNITY_SUPPORT))
			{
				using (AndroidJavaClass player = new AndroidJavaClass(ANDROID_CLASS_UNITY_PLAYER))
				{
					using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						support.CallStatic(ANDROID_METHOD_SHOW_ALERT, activity, jsonConfig);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the other helpers, this creates an instance of the support class and then makes
		/// the static call on it.
		/// </summary>
		public static void ForceNativeException()
		{
			using (AndroidJavaObject support = new AndroidJavaObject(ANDROID_CLASS_UNITY_SUPPORT))
			{
				support.CallStatic (ANDROID_METHOD_CRASH_OUT_OF_RANGE);
			}
		}

		public static void RequestReview()
		{
			// NO-OP on Android
		}

	}

	/// <summary>
	/// JsonUtility uses these field names as JSON keys exactly as written, and the constructor
	/// never sets neutral_btn_label, so it stays null unless assigned.
	/// </summary>
	public class DialogConfig
	{
		public string title;
		public string message;
		public string pos_btn_label;
		public string neg_btn_label;
		public string neutral_btn_label;

		public DialogConfig(string dialogTitle, string dialogMessage, string yesBtnLabel, string noBtnLabel)
		{
			title = dialogTitle;		
			message = dialogMessage;
			pos_btn_label = yesBtnLabel;
			neg_btn_label = noBtnLabel;
		}
	}

	/// <summary>
	/// Plain string fields, one per device property, with no behavior of their own.
	/// </summary>
	public class AndroidNativeInfo
	{
		public string androidId;
		public string packageName;
		public string versionName;
		public string versionCode;
		public string osVersionRelease;
		public string osVersionNumber;
		public string deviceModel;
		public string deviceBrand;
		public string deviceManufacturer;
		public string localeCountry;
		public string localeLanguage;
		public string deviceFamily;
	}
}
