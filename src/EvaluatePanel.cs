/*
 * Tapping anywhere on the Bg child pops this panel and then opens a fixed store-page URL.
 */
using UnityEngine;

public class EvaluatePanel : MonoBehaviour {

    private GameObject bg;
	// Use this for initialization
	void Start () {
        bg = transform.Find("Bg").gameObject;
        UIEventListener.Get(bg).onClick = OnClickEvaluate;
    }
	
    public void OnClickEvaluate(GameObject obj)
    {
        UIManager.Instance.PopUi();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenledor.cashballwinner");
    }
}
