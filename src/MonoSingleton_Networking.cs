/*
 * Keeps one static instance for each type argument T. A subclass must assign Instance in Awake;
 * IsInitialized lets callers check for it without the exception the getter throws. The reference
 * is cleared on application quit.
 */
using UnityEngine;

public class MonoSingleton_Networking<T> : MonoBehaviour {

	#region Variables

	private static T _instance;

	#endregion

	#region Properties

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				string failMessage = typeof(T).Name + " is not attached to a gameObject or the gameObject is not active.\n" +
					"Make also sure to set 'Instance = this;' in your Awake() function!";
				Debug.LogError(failMessage);
				throw new System.NullReferenceException(failMessage);                
			}
			else
			{
				return _instance;
			}
		}
		protected set
		{
			_instance = value;
		}
	}

	public static bool IsInitialized
	{
		get { return _instance != null; }
	}

	#endregion
	protected virtual void OnApplicationQuit()
	{
		_instance = default (T);
	}
}
