using UnityEngine;

/// <summary>
/// Brief notice that closes itself after delayClose seconds.
/// </summary>
public class NoAdTipPanel : MonoBehaviour {
    public float delayClose = 2f;
    // Use this for initialization
    void Start () {
        Invoke("CloseThis", delayClose);
    }
	
	/// <summary>
    /// 关闭面板
    /// </summary>
	public void CloseThis()
    {
        UIManager.Instance.PopUi();
    }
}
