/*
 * Bridge from Unity to Java methods. Awake claims the static Instance and Start caches the current
 * activity object. Each Call_ helper then invokes a static Java method by name on that cached
 * object's class, with the given arguments and return type, so the helpers depend on Start having
 * run first.
 */
using System;
using UnityEngine;

public class AndroidNativeUtils : MonoBehaviour
{
	public static AndroidNativeUtils Instance;

	private AndroidJavaObject m_AndroidObject;

	private void Awake()
	{
		// Only the first instance sets Instance; later copies stay alive but are not registered.
		if (Instance == null)
		{
			Instance = this;
		}
	}

	private void Start()
	{
		m_AndroidObject = currentActivity;
	}

	public AndroidJavaClass MainActivity
	{
		get
		{
			try
			{
				return new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			}
			catch (Exception)
			{
				return null;
            }
        }
    }

	public AndroidJavaObject currentActivity
	{
		get
		{
            try
            {
                // A null MainActivity throws here and is caught, so any failure in the lookup
                // yields null.
                return MainActivity.GetStatic<AndroidJavaObject>("currentActivity");
			}
            catch (Exception)
            {
				return null;
            }
        }
    }

	public bool Call_bool(string methodName, params object[] args)
	{
		return m_AndroidObject.CallStatic<bool>(methodName, args);
	}
	public string Call_string(string methodName, params object[] args)
	{
        return m_AndroidObject.CallStatic<string>(methodName, args);
    }
    public long Call_long(string methodName, params object[] args)
    {
        return m_AndroidObject.CallStatic<long>(methodName, args);
    }
    public int Call_int(string methodName, params object[] args)
    {
        return m_AndroidObject.CallStatic<int>(methodName, args);
    }
    public float Call_float(string methodName, params object[] args)
    {
        return m_AndroidObject.CallStatic<float>(methodName, args);
    }
    public void Call(string methodName, params object[] args)
    {
        m_AndroidObject.CallStatic(methodName, args);
    }
}
