/*
 * Two lazy singleton bases. ASingleton creates its instance by reflection, including through a
 * non-public constructor. MonoSingleton finds a scene object of its type or creates a new
 * GameObject carrying it.
 */
using UnityEngine;

public abstract class ASingleton<T> where T: class
{
	private static T mInstance	= default(T);

	public static T instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (T)System.Activator.CreateInstance(typeof(T), true); //must have private default constructor
			}

			return mInstance;
		}
	}
}

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T mInstance;

	public static T instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(T)) as T;
				if (mInstance == null)
				{
					// Init runs only for instances created here, not for ones found in the scene
					// or set in Awake.
					GameObject go = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T));
					mInstance = go.GetComponent<T>();
					mInstance.Init();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		// Only the first instance to wake claims the slot and survives scene loads, and later ones
		// stay unregistered.
		if (mInstance == null)
		{
			mInstance = this as T;
			DontDestroyOnLoad(gameObject);
		}
	}

	public virtual void Init() {}

	void OnDestroy()
	{
		mInstance = null;
	}
	void OnApplicationQuit()
	{
		mInstance = null;
	}
}
