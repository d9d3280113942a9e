/*
 * Holds SDK settings as a Unity asset that InitFromConfigKeyString fills from a base64-encoded
 * JSON key and read-only getters expose. Parsing assigns the fields in one pass inside a try, and
 * any exception logs an error and returns while the fields set before it keep their new values.
 * Where a value exists per platform, most getters return the Android field, and the CRM and
 * analytics getters choose sandbox or prod on each read from SandboxMode, which parsing forces on
 * and SetSandboxMode can change. IsValid checks two keys, and LoadFromResources fetches the asset
 * by name.
 */
using System;
using UnityEngine;
using com.adjust.sdk;
namespace DravaRio
{
	[Serializable]
	public class DravaRioSDKConfig : ScriptableObject
	{
		
		/// <summary>
		/// Records TPSDKVersion.version at the time InitFromConfigKeyString last ran.
		/// </summary>
		[SerializeField] private string _sdkVersionAtConfigTime;

		public enum AttributionSDKs
		{
			ADJUST,
			APSALAR
		}
		
		[SerializeField] private string _configVersion;
		
		/// <summary>
		/// The API key and endpoint come from the decoded JSON, while the system id, game name and
		/// abbreviation are copied straight from GameConfigInfo.
		/// </summary>
		[SerializeField] private string _tpApiKey;
		[SerializeField] private string _tpSystemId;
		[SerializeField] private string _tpGameName;
		[SerializeField] private string _tpGameNameAbbr;
		[SerializeField] private string _registrationEndpoint;
		[SerializeField] private string _configurationKey;
		[SerializeField] private string _gcmSenderId;

		/// <summary>
		/// One iOS and one Android token per tracked event, read from the attribution.adjust_ios
		/// and attribution.adjust_android objects.
		/// </summary>
		[SerializeField] private string _adjustAppTokenIos;
		[SerializeField] private string _adjustAppTokenAndroid;
		[SerializeField] private string _adjustAppLaunchIos;
		[SerializeField] private string _adjustAppLaunchAndroid;
		[SerializeField] private string _adjustTutorialCompleteIos;
		[SerializeField] private string _adjustTutorialCompleteAndroid;
		[SerializeField] private string _adjustIapBuyIos;
		[SerializeField] private string _adjustIapBuyAndroid;
		[SerializeField] private string _adjustAdEventIos;
		[SerializeField] private string _adjustAdEventAndroid;
		[SerializeField] private string _adjustCSEventIos;
		[SerializeField] private string _adjustCSEventAndroid;
		[SerializeField] private string _adjustLevelProgressEventIos;
		[SerializeField] private string _adjustLevelProgressEventAndroid;
		[SerializeField] private string _adjustCustomEventIos;
		[SerializeField] private string _adjustCustomEventAndroid;

		/// <summary>
		/// The customer-support API key and domain are shared by both platforms, and the app IDs
		/// are kept per platform.
		/// </summary>
		[SerializeField] private string _hsApiKey;
		[SerializeField] private string _hsDomain;
		[SerializeField] private string _hsAndroidAppId;
		[SerializeField] private string _hsIosAppId;

		[SerializeField] private string _supersonicAppKeyAndroid;
		[SerializeField] private string _supersonicAppKeyIos;

		/// <summary>
		/// These CRM fields keep their previous values when their JSON entry is missing or empty,
		/// because parsing then only logs a warning.
		/// </summary>
		[SerializeField] private int _swrveIosAppIdProd;
		[SerializeField] private string _swrveIosApiKeyProd;
		[SerializeField] private int _swrveAndroidAppIdProd;
		[SerializeField] private string _swrveAndroidApiKeyProd;
		[SerializeField] private int _swrveIosAppIdSandbox;
		[SerializeField] private int _swrveAndroidAppIdSandbox;
		[SerializeField] private string _swrveIosApiKeySandbox;
		[SerializeField] private string _swrveAndroidApiKeySandbox;

		/// <summary>
		/// Analytics app IDs for prod and sandbox, plus an identity pool ID shared by both.
		/// </summary>
		[SerializeField] private string _awsAppIdProd;
		[SerializeField] private string _awsAppIdSandbox;
		[SerializeField] private string _awsIdentityPoolId;

		/// <summary>
		/// Selects between the sandbox and prod fields for the CRM app ID, CRM API key and
		/// analytics app ID getters.
		/// </summary>
		[SerializeField] private bool _sandboxMode;

		/// <summary>
		/// These are true on a fresh asset, and parsing never writes them, so they survive a
		/// re-parse.
		/// </summary>
		[SerializeField] private bool _trackPlayerName = true;
		[SerializeField] private bool _trackPlayerEmail = true;

		public string ConfigVersion
		{
			get { return _configVersion; }
		}

		public string TpApiKey
		{
			get { return _tpApiKey; }
		}

		public string TpSystemId
		{
			get { return _tpSystemId; }
		}

		public string TpGameName
		{
			get { return _tpGameName; }
		}

		public string TpGameNameAbbr
		{
			get { return _tpGameNameAbbr; }
		}

		public string RegistrationEndpoint
		{
			get { return _registrationEndpoint; }
		}

		public string ConfigKey
		{
			get { return _configurationKey; }
		}

		public string GCMSenderId
		{
			get { return _gcmSenderId; }
		}

		/// <summary>
		/// Returns the Android token whatever platform is running, and the other attribution
		/// getters below follow the same pattern.
		/// </summary>
		public string AdjustAppToken
		{
			get { return _adjustAppTokenAndroid; }
		}

		public string AdjustAppLaunchToken
		{
			get { return _adjustAppLaunchAndroid; }
		}

		public string AdjustTutorialComplete
		{
			get { return _adjustTutorialCompleteAndroid; }
		}

		public string AdjustIapBuy
		{
			get { return _adjustIapBuyAndroid; }
		}

		public string AdjustAdEvent
		{
			get { return _adjustAdEventAndroid; }
		}

		public string AdjustCSEvent
		{
			get { return _adjustCSEventAndroid; }
		}

		public string AdjustLevelProgressEvent
		{
			get { return _adjustLevelProgressEventAndroid; }
		}

		public string AdjustCustomEvent
		{
			get { return _adjustCustomEventAndroid; }
		}

		public string HelpshiftApiKey
		{
			get { return _hsApiKey; }
		}

		public string HelpshiftDomain
		{
			get { return _hsDomain; }
		}

		/// <summary>
		/// Reads the Android app ID field, the same field that HelpShiftAppId_Android returns.
		/// </summary>
		public string HelpshiftAppId_CurrentPlatform
		{
			get { return _hsAndroidAppId; }
		}

		public string HelpShiftAppId_Android
		{
			get { return _hsAndroidAppId; }
		}
		
		public string HelpShiftAppId_Ios
		{
			get { return _hsIosAppId; }
		}

		public string SuperSonicAppKey
		{
			get { return _supersonicAppKeyAndroid; }	
		}

		/// <summary>
		/// Chooses on each read, so with SandboxMode true, as it is after parsing, this is the
		/// Android sandbox ID, otherwise the Android prod ID.
		/// </summary>
		public int SwrveAppId
		{
			get { return SandboxMode? _swrveAndroidAppIdSandbox : _swrveAndroidAppIdProd; }
		}

		public string SwrveApiKey
		{
			get { return SandboxMode? _swrveAndroidApiKeySandbox : _swrveAndroidApiKeyProd;  }
		}

		public string AwsAppId
		{
			get { return SandboxMode? _awsAppIdSandbox : _awsAppIdProd; }
		}

		public string AwsIdentityPoolId
		{
			get { return _awsIdentityPoolId; }
		}

		public bool SandboxMode
		{
			get { return _sandboxMode; }
		}

		/// <summary>
		/// Only these two flags have setters, and every other field is written by parsing or by
		/// SetSandboxMode.
		/// </summary>
		public bool TrackPlayerName
		{
			get { return _trackPlayerName; }
			set { _trackPlayerName = value; }
		}

		public bool TrackPlayerEmail
		{
			get { return _trackPlayerEmail; }
			set { _trackPlayerEmail = value; }
		}

		/// <summary>
		/// Decodes configInfo.configKey from base64 into UTF-8 JSON, reads entries by nested key
		/// paths such as attribution, adjust_ios, app_token, and stores them in the fields. A
		/// failure partway through keeps everything assigned before it, including the forced
		/// sandbox flag.
		/// </summary>
		public void InitFromConfigKeyString(GameConfigInfo configInfo)
		{
			try
			{
				// Throws on text that is not valid base64, which goes to the catch before any
				// field has changed.
				var src = Convert.FromBase64String(configInfo.configKey);
				var jsonCfg = System.Text.Encoding.UTF8.GetString(src, 0, src.Length);
				var appCfg = JSON.Parse(jsonCfg);

				_sandboxMode = true;	// Forced sandbox mode as a changable parameter is too complicated for a noob to setup correctly via the Unity UI

				_sdkVersionAtConfigTime = TPSDKVersion.version;
				_configVersion = appCfg["config_version"];
				_tpApiKey = appCfg["tp_api_key"];
				// These three come from configInfo, not from the decoded JSON, and
				// _configurationKey keeps the raw base64 key as given.
				_tpSystemId = configInfo.systemId;
				_tpGameName = configInfo.gameName;
				_tpGameNameAbbr = configInfo.gameIdAbbr;
				_registrationEndpoint = appCfg["registration_endpoint"];
				_configurationKey = configInfo.configKey;
				_gcmSenderId = appCfg["gcm_sender_id"];

				_adjustAppTokenIos = appCfg["attribution"]["adjust_ios"]["app_token"];
				_adjustAppLaunchIos = appCfg["attribution"]["adjust_ios"]["app_launch"];
				_adjustTutorialCompleteIos = appCfg["attribution"]["adjust_ios"]["tutorial_complete"];
				_adjustIapBuyIos = appCfg["attribution"]["adjust_ios"]["iap_buy"];
				_adjustAdEventIos = appCfg["attribution"]["adjust_ios"]["ad_event"];
				_adjustCSEventIos = appCfg["attribution"]["adjust_ios"]["cs_event"];
				_adjustLevelProgressEventIos = appCfg["attribution"]["adjust_ios"]["level_progress_event"];
				_adjustCustomEventIos = appCfg["attribution"]["adjust_ios"]["custom_event"];
				_adjustAppTokenAndroid = appCfg["attribution"]["adjust_android"]["app_token"];
				_adjustAppLaunchAndroid = appCfg["attribution"]["adjust_android"]["app_launch"];
				_adjustTutorialCompleteAndroid = appCfg["attribution"]["adjust_android"]["tutorial_complete"];
				_adjustIapBuyAndroid = appCfg["attribution"]["adjust_android"]["iap_buy"];
				_adjustAdEventAndroid = appCfg["attribution"]["adjust_android"]["ad_event"];
				_adjustCSEventAndroid = appCfg["attribution"]["adjust_android"]["cs_event"];
				_adjustLevelProgressEventAndroid = appCfg["attribution"]["adjust_android"]["level_progress_event"];
				_adjustCustomEventAndroid = appCfg["attribution"]["adjust_android"]["custom_event"];

				_hsApiKey = appCfg["customersupport"]["api_key"];
				_hsDomain = appCfg["customersupport"]["domain"];
				_hsAndroidAppId = appCfg["customersupport"]["app_id"]["android"];
				_hsIosAppId = appCfg["customersupport"]["app_id"]["ios"];

				_supersonicAppKeyAndroid = appCfg["ads"]["supersonic"]["app_key"]["android"];
				_supersonicAppKeyIos = appCfg["ads"]["supersonic"]["app_key"]["ios"];

				// CRM entries are optional: each node is converted to a string and tested for null
				// or empty, and a missing entry logs a warning and leaves its field unchanged.
				JSONNode swrveIosTestNode = appCfg["crm"]["swrve"]["prod"]["app_id"]["ios"];
				if (string.IsNullOrEmpty(swrveIosTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					// int.Parse throws on text such as "12a", which jumps to the catch and skips
					// every remaining CRM and analytics field.
					_swrveIosAppIdProd = int.Parse(swrveIosTestNode);
				}

				JSONNode swrveAndroidTestNode = appCfg["crm"]["swrve"]["prod"]["app_id"]["android"];
				if (string.IsNullOrEmpty(swrveAndroidTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveAndroidAppIdProd = int.Parse(swrveAndroidTestNode);
				}

				JSONNode swrveIosSbTestNode = appCfg["crm"]["swrve"]["sandbox"]["app_id"]["ios"];
				if (string.IsNullOrEmpty(swrveIosSbTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveIosAppIdSandbox = int.Parse(swrveIosSbTestNode);
				}

				JSONNode swrveAndroidSbTestNode = appCfg["crm"]["swrve"]["sandbox"]["app_id"]["android"];
				if (string.IsNullOrEmpty(swrveAndroidSbTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveAndroidAppIdSandbox = int.Parse(swrveAndroidSbTestNode);
				}

				// API keys are copied as strings, with the same handling for a missing entry.
				JSONNode swrveIosApiKeyTestNode = appCfg["crm"]["swrve"]["prod"]["api_key"]["ios"];
				if (string.IsNullOrEmpty(swrveIosApiKeyTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveIosApiKeyProd = swrveIosApiKeyTestNode;
				}

				JSONNode swrveAndroidApiKeyTestNode = appCfg["crm"]["swrve"]["prod"]["api_key"]["android"];
				if (string.IsNullOrEmpty(swrveAndroidApiKeyTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveAndroidApiKeyProd = swrveAndroidApiKeyTestNode;
				}

				JSONNode swrveIosSbApiKeyTestNode = appCfg["crm"]["swrve"]["sandbox"]["api_key"]["ios"];
				if (string.IsNullOrEmpty(swrveIosSbApiKeyTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveIosApiKeySandbox = swrveIosSbApiKeyTestNode;
				}

				JSONNode swrveAndroidSbApiKeyTestNode = appCfg["crm"]["swrve"]["sandbox"]["api_key"]["android"];
				if (string.IsNullOrEmpty(swrveAndroidSbApiKeyTestNode))
				{
					Debug.LogWarning($"CRM system settings not included in app config[1]");
				}
				else
				{
					_swrveAndroidApiKeySandbox = swrveAndroidSbApiKeyTestNode;
				}

				// The analytics IDs are assigned without an empty check, and identity_pool_id sits
				// next to the prod and sandbox objects rather than inside them.
				_awsAppIdProd = appCfg["analytics"]["awsma"]["prod"]["app_id"];
				_awsAppIdSandbox = appCfg["analytics"]["awsma"]["sandbox"]["app_id"];
				_awsIdentityPoolId = appCfg["analytics"]["awsma"]["identity_pool_id"];
			}
			catch (Exception)
			{
				// Every exception type ends here, whether it came from base64 decoding, JSON
				// parsing or int.Parse.
				TPLogger.LogError("ConfigKey parsing failed - please check that you've entered a valid key during setup", true);
				return;
			}
		}

		/// <summary>
		/// The getters choose on each read, so the new flag applies to the next read of the
		/// sandbox-dependent values.
		/// </summary>
		public void SetSandboxMode(bool sandboxModeOn)
		{
			_sandboxMode = sandboxModeOn;
		}

		/// <summary>
		/// Passes only when the core API key and the Android attribution token are both non-empty,
		/// and it logs an error each time a failing check is read.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if ((string.IsNullOrEmpty(TpApiKey)) || (string.IsNullOrEmpty(AdjustAppToken)))
				{
					TPLogger.LogError("Config is invalid: tp api key or adjust app token missing", true);
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Builds a multi-line dump from the getters, so it shows the Android values and the
		/// sandbox or prod selection current at call time. Placeholders {0} to {20} must stay in
		/// step with the 21 arguments below.
		/// </summary>
		public override string ToString()
		{
			return string.Format("adjust app token: {0}\nadjust app_launch: {1}\nadjust tutorial_complete: {2}\nadjust iap_buy: {3}\nadjust view_ad: {4}\nadjust cs_event: {5}\nadjust level_progress_event: {6}\nadjust custom_event: {7}\nhs api key: {8}\nhs domain: {9}\nhs app id: {10}\nsupersonic app key: {11}\nswrve app id: {12}\nswrve api key: {13}\naws app id: {14}\naws identity pool id: {15}\ntp api key: {16}\ntp system id: {17}\ntp game name: {18}\ntp game name abbr: {19}\ngcm sender id: {20}"
				, AdjustAppToken
				, AdjustAppLaunchToken
				, AdjustTutorialComplete
				, AdjustIapBuy
				, AdjustAdEvent
				, AdjustCSEvent
				, AdjustLevelProgressEvent
				, AdjustCustomEvent
				, HelpshiftApiKey
				, HelpshiftDomain
				, HelpshiftAppId_CurrentPlatform
				, SuperSonicAppKey
				, SwrveAppId
				, SwrveApiKey
				, AwsAppId
				, AwsIdentityPoolId
				, TpApiKey
				, TpSystemId
				, TpGameName
				, TpGameNameAbbr
				, GCMSenderId);
		}

		/// <summary>
		/// Loads the asset named "DravaRioSDKConfig" from a Resources folder. Returns null when no
		/// such asset exists.
		/// </summary>
		public static DravaRioSDKConfig LoadFromResources()
		{
			// The name is a path relative to any Resources folder and is given without a file
			// extension.
			DravaRioSDKConfig loaded = Resources.Load<DravaRioSDKConfig>("DravaRioSDKConfig");

			if (loaded == null)
			{
				return null;
			}

			return loaded;
		}
	}
}
