/*
 * Drives level flow and keeps all progress in PlayerPrefs. Awake finds the "Levels" root, the
 * "Quad" background and the level label, so those scene objects must exist first; CreateLevel then
 * builds the prefab for CurLevel under that root. A win goes through FinishLevel and, two seconds
 * later, OpenFinishLevelPanel. A loss goes through FailedThisLevel and, two seconds later,
 * GameOver. Both end panels tear the level down, and consecutive failures on one level are counted
 * for IsFailOverTime.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    private const string CUR_LEVEL = "CUR_LEVEL";
    private const string HAVE_FINISH_MOSET_LEVEL = "HAVE_FINISH_MOSET_LEVEL";
    private const string LAST_FAIL_LEVEL = "LAST_FAIL_LEVEL";
    private const string CONTINUE_FAILE_TIME = "CONTINUE_FAILE_TIME";
    private const string HAVE_OPEN_EVALUATE_PANEL = "HAVE_OPEN_EVALUATE_PANEL";
    private const string PLAY_TIMES = "PLAY_TIMES";
    private const string TOTAL_FINISH_LEVEL = "TOTAL_FINISH_LEVEL";
    public int FAIL_TIME_LIMIT = 5;
    public int PlayTimesOpenEvaluate = 5;
    public static LevelManager Instance;
    public int levelNum;
    private Text curLevelText;
    private Transform levelsRoot;
    private MeshRenderer gameBg;

    /// <summary>
    /// Level to build next; defaults to 1 when nothing is stored.
    /// </summary>
    int CurLevel
    {
        get
        {
            return PlayerPrefs.GetInt(CUR_LEVEL, 1);
        }
        set
        {
            PlayerPrefs.SetInt(CUR_LEVEL, value);
        }
    }

    public int TotalFinishLevel
    {
        get
        {
            return PlayerPrefs.GetInt(TOTAL_FINISH_LEVEL, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TOTAL_FINISH_LEVEL, value);
        }
    }

    /// <summary>
    /// 通关了所有预先整理的关卡
    /// </summary>
    public bool HaveFinishAllLevel
    {
        get
        {
            return HaveFinishMostLevel >= levelNum;
        }
    }

    /// <summary>
    /// 过关的最高关卡
    /// </summary>
    public int HaveFinishMostLevel
    {
        get
        {
            return PlayerPrefs.GetInt(HAVE_FINISH_MOSET_LEVEL, 0);
        }
        set
        {
            PlayerPrefs.SetInt(HAVE_FINISH_MOSET_LEVEL, value);
        }
    }

    /// <summary>
    /// 记录上一次失败关卡
    /// </summary>
    public int LastFailLevel
    {
        get
        {
            return PlayerPrefs.GetInt(LAST_FAIL_LEVEL, 0);
        }
        set
        {
            PlayerPrefs.SetInt(LAST_FAIL_LEVEL, value);
        }
    }

    /// <summary>
    /// 连续失败次数
    /// </summary>
    public int ContinueFailTime
    {
        get
        {
            return PlayerPrefs.GetInt(CONTINUE_FAILE_TIME, 0);
        }
        set
        {
            PlayerPrefs.SetInt(CONTINUE_FAILE_TIME, value);
        }
    }

    /// <summary>
    /// 是否已经打开过评价panel
    /// </summary>
    public bool HaveOpenEvaluatePanel
    {
        get
        {
            return PlayerPrefs.GetInt(HAVE_OPEN_EVALUATE_PANEL, 0) == 1;
        }
        set
        {
            int val = value ? 1 : 0;
            PlayerPrefs.SetInt(HAVE_OPEN_EVALUATE_PANEL, val);
        }
    }

    /// <summary>
    /// 当前游戏次数
    /// </summary>
    public int PlayTimes
    {
        get
        {
            return PlayerPrefs.GetInt(PLAY_TIMES, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PLAY_TIMES, value);
        }
    }
    private void Awake()
    {

        // The parent object, not just this one, is kept across scene loads, so this component
        // needs a parent.
        DontDestroyOnLoad(transform.parent.gameObject);
        Instance = this;
        levelsRoot = GameObject.Find("Levels").transform;
        gameBg =  GameObject.Find("Quad").GetComponent<MeshRenderer>();
        gameBg.gameObject.SetActive(false);
        curLevelText = GameObject.Find("Canvas").transform.Find("LevelText").GetComponent<Text>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    public void CreateLevel()
    {
        DestroyAllLevels();
        GameObject obj = Util.GetObjectByPath("Levels/LeveEnviron" + CurLevel);
        GameObject level = Instantiate(obj, levelsRoot);
        level.transform.localPosition = Vector3.zero;
        gameBg.gameObject.SetActive(true);
        RandomBg();
        RefreshShowLevelText();
    }
    public void DestroyAllLevels()
    {
        int length = levelsRoot.childCount;
        if (length > 0)
        {
            // Destroy is deferred to the end of the frame, so the children are still in place
            // while the loop runs.
            for (int i = length - 1; i >= 0; i--)
            {
                Destroy(levelsRoot.GetChild(i).gameObject);
            }
        }
        gameBg.gameObject.SetActive(false);
    }

    public void FinishLevel(bool showGameOver = true)
    {
        // Replaying an earlier level only resets CurLevel to the first unfinished one, while
        // finishing that level moves both values on. Example with levelNum 10 and
        // HaveFinishMostLevel 3: CurLevel 2 becomes 4 and progress stays 3; CurLevel 4 becomes 5
        // and progress becomes 4.
        if (!HaveFinishAllLevel)
        {
            if (CurLevel != HaveFinishMostLevel + 1)
            {
                CurLevel = HaveFinishMostLevel + 1;
            }
            else
            {
                int nextLevel = CurLevel + 1;
                // Clamped at levelNum: finishing level 10 of 10 keeps CurLevel at 10 and raises
                // progress to 10.
                CurLevel = nextLevel > levelNum? levelNum : nextLevel;
                HaveFinishMostLevel++;
            }
        }

        // Once every level is finished, which the block above can bring about, the next level is
        // drawn at random from 1 to levelNum and redrawn until it differs from the current one.
        if (HaveFinishAllLevel)
        {
            int lastLevel = CurLevel;
            while (CurLevel == lastLevel)
            {
                CurLevel = UnityEngine.Random.Range(1, levelNum + 1);
            }
        }
        ClearFailData();
        // With showGameOver true, the win panel opens two seconds later through an Invoke by
        // method name; with it false, no event is logged and no panel opens.
        if (showGameOver)
        {
            TalkingDataTools.Instance.TkEvent("TK_PLAY_GAME", string.Empty);
            TalkingDataTools.Instance.TkEvent("TK_WIN_GAME", string.Empty);
            //打开胜利返回菜单
            Invoke("OpenFinishLevelPanel", 2);
        }
        // Counted on every call, including showGameOver false, and this count drives the level
        // label rather than CurLevel.
        TotalFinishLevel++;
        TalkingDataTools.Instance.TkEvent("TK_TOTAL_FINISH_LEVEL", TotalFinishLevel.ToString());
    }

    public void FailedThisLevel()
    {
        TalkingDataTools.Instance.TkEvent("TK_PLAY_GAME", string.Empty);
        FailCountData();
        PlayTimes++;
        // Invoke finds the method by its name string, so renaming GameOver breaks this delayed
        // call.
        Invoke("GameOver", 2);
    }
    public void GameOver()
    { 
        //打开失败返回菜单
        Util.PlayVoice("failed", 0.8f);
        curLevelText.gameObject.SetActive(false);
        AdsManager.Instance.CheckShowInsertOverGame();
        UIManager.Instance.CreateUI(UIType.UI_GAME_OVER);
        DestroyAllLevels();
    }

    public void ClearFailData()
    {
        LastFailLevel = 0;
        ContinueFailTime = 0;
    }
    public void FailCountData()
    {
        // The same level failing again raises the count, and any other level restarts it at 1.
        // Example: failing level 4 twice gives 2, then failing level 5 sets LastFailLevel to 5 and
        // the count to 1.
        int curLevel = CurLevel;
        if (curLevel != LastFailLevel)
        {
            LastFailLevel = curLevel;
            ContinueFailTime = 1;
        }
        else
        {
            ContinueFailTime += 1;
        }
    }
    /// <summary>
    /// 连续失败次数是否超过限定值
    /// </summary>
    /// <returns></returns>
    public bool IsFailOverTime()
    {
        // With the default limit of 5, this turns true on the fifth consecutive failure of one
        // level; ClearFailData in FinishLevel resets it.
        return ContinueFailTime >= FAIL_TIME_LIMIT;
    }

    public void OpenFinishLevelPanel()
    {
        // PlayTimes is raised before CheckOpenEvaluate, so this win counts toward its threshold.
        PlayTimes++;
        curLevelText.gameObject.SetActive(false);
        AdsManager.Instance.CheckShowInsertOverGame();
        UIManager.Instance.CreateUI(UIType.UI_FINISH_LEVEL);
        DestroyAllLevels();
        CheckOpenEvaluate();
    }

    public void RandomBg()
    {
        // Integer Range excludes the upper bound, so one of bg1 to bg5 is loaded from Resources.
        int index = UnityEngine.Random.Range(1,6);
        gameBg.material.mainTexture = Resources.Load<Texture>("Textures/bg" +index);
    }

    /// <summary>
    /// 打开评价
    /// </summary>
    public void CheckOpenEvaluate()
    {
        // Shown at most once. With the default threshold of 5, the first win panel reached after
        // five counted plays, wins or losses, opens it, and the stored flag blocks it afterwards.
        if (!HaveOpenEvaluatePanel && PlayTimes >= PlayTimesOpenEvaluate)
        {
            UIManager.Instance.CreateUI(UIType.UI_EVALUATE);
            HaveOpenEvaluatePanel = true;
        }
    }

    public void RefreshShowLevelText()
    {
        curLevelText.gameObject.SetActive(true);
        // Shows the finished-level count plus one, e.g. "level 8" after seven wins, whatever
        // CurLevel holds.
        curLevelText.text = "level " + (TotalFinishLevel+1);
    }


}
