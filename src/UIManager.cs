/*
 * Keeps open UI panels on a static stack shared by every UIManager. CreateUI instantiates the
 * prefab for a UIType as a child of this object and pushes it, but refuses any type already
 * anywhere on the stack. PopUi destroys the top panel, and PopAll repeats that until the stack is
 * empty. Start records the first-login time in PlayerPrefs on first launch.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public static UIManager Instance;
	/// <summary>
	/// Held only in memory, so it starts false on each run.
	/// </summary>
	public bool HaveOpenSign
	{
		get
		{
			return haveOpenSign;
		}
		set
		{
			haveOpenSign = value;
		}
	}

	public DateTime GetFirstLoginDayTime()
	{
		// Written with DateTime.ToString() and read with Convert.ToDateTime, both in the invariant
		// culture, so the stored text stays parseable when the device's culture changes.
		string timeStr = PlayerPrefs.GetString(FIRST_DAY_LOGIN_TIME, string.Empty);
		if (timeStr != string.Empty)
		{
			return Convert.ToDateTime(timeStr, CultureInfo.InvariantCulture);
		}
		else
		{
			// The first call stores the current time and returns it; later calls return the stored
			// value, cut to whole seconds by the invariant format.
			PlayerPrefs.SetString(FIRST_DAY_LOGIN_TIME, DateTime.Now.ToString(CultureInfo.InvariantCulture));
			return DateTime.Now;
		}
	}

	private void Awake()
	{
		Instance = this;
		// Turns off Unity's default logger for the whole app, so Debug.Log output is suppressed
		// from here on.
		Debug.unityLogger.logEnabled = false;
	}

	private void Start()
	{
		GetFirstLoginDayTime();
	}

	private void Update()
	{
		if (test)
		{
			test = false;
        }
    }

	public UIClass CreateUI(UIType _type)
	{
		// A type that is already open returns null without instantiating anything, so callers must
		// handle null.
		if (!Check(_type))
		{
			return null;
        }
        else
        {
            UIClass uiclass = null;
			GameObject obj = null;
			switch (_type)
			{
			    case UIType.UI_MAIN:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/MainUi"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    // Every case follows this pattern: load the prefab, instantiate it under this
				    // transform, record the type and object, then push.
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_ATM:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/MoneyExchangePanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_ROTARY:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/RotaryPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_RANK:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/RankPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_SHOP:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/ShopPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_GIFT_PACKAGE:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/GiftPackagePanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_SIGN_PANEL:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/signPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_CASH_CARD:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/CashCardPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
                case UIType.UI_GAME_OVER:
                    uiclass = new UIClass();
                    obj = Instantiate(Util.GetObjectByPath("UIPanel/GameOverPanel"), transform);
                    uiclass.obj = obj;
                    uiclass.type = _type;
                    m_stack.Push(uiclass);
                    break;

                case UIType.UI_FINISH_LEVEL:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/WinPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_EVALUATE:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/EvaluatePanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_SETTING:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/SettingPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_ACHIEVEMENT:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/AchievePanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_INSERT_AD_TIP:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/InterstitialTipPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			    case UIType.UI_NO_AD_TIP:
				    uiclass = new UIClass();
				    obj = Instantiate(Util.GetObjectByPath("UIPanel/NoAdTipPanel"), transform);
				    uiclass.obj = obj;
				    uiclass.type = _type;
				    m_stack.Push(uiclass);
				    break;
			}
			// A UIType with no case here also returns null and pushes nothing.
			return uiclass;
		}
	}

	private bool Check(UIType type)
	{
		if (m_stack.Count > 0)
		{
			// Scans the whole stack, not just the top, e.g. a shop panel buried under another
			// panel still blocks opening a second one.
			foreach (UIClass uiclass in m_stack)
			{
				if (uiclass.type == type)
				{
					return false;
				}
			}
        }
		return true;
	}

	public void PopUi()
	{
		if (m_stack.Count > 0)
		{
			// Pop and Destroy go together, so a panel closed this way leaves no stack entry
			// behind.
			UIClass uiclass = m_stack.Pop();
			Destroy(uiclass.obj);
		}
	}

	public void PopAll()
	{
		while (m_stack.Count > 0)
		{
			// The loop ends because each PopUi call removes one entry.
			PopUi();
		}
	}

	public UIClass PeekUi()
	{
		if (m_stack.Count > 0)
		{
			// Returns the top panel without removing it, or null when nothing is open.
			return m_stack.Peek();
		}
		else
		{
			return null;
        }
    }
	/// <summary>
	/// Static, so the stack outlives any single UIManager and is shared across scene loads.
	/// </summary>
	public static Stack<UIClass> m_stack = new Stack<UIClass>();
    private bool haveOpenSign;

    private const string FIRST_DAY_LOGIN_TIME = "FIRST_DAY_LOGIN_TIME";

    public bool test;
}
