/*
 * Pops a panel in and out with iTween: Show activates it and its mask, scales it from zero to one
 * and disables letter input on Pan, while Hide shrinks it and re-enables input at once. The
 * completion callbacks go by name to MaskObj.
 */
using UnityEngine;
using System;

public class BaseUI : MonoBehaviour {
    public GameObject Currobj;
    public GameObject MaskObj;

    public Action OnShowComplete;
    public Action OnHideComplete;
    public virtual void Show () {
        //当前界面打开时禁用掉点击事件
        Currobj.SetActive (true);
        MaskObj.SetActive (true);
        Currobj.transform.localScale = new Vector3 (0, 0, 0);
        iTween.ScaleTo (Currobj, iTween.Hash ("time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "scale",Vector3.one ,"oncomplete","OnShowFinish","oncompletetarget",MaskObj));
		Pan.instance.EnableLetters (false);
    }

    void OnShowFinish(){
        if(OnShowComplete != null){
            OnShowComplete.Invoke ();
        }
    }


    public virtual void Hide () {
        iTween.ScaleTo (Currobj, iTween.Hash ("time", 0.2f, "easeType", iTween.EaseType.linear, "scale", Vector3.zero, "oncomplete", "OnHideFinsh", "oncompletetarget",MaskObj));
		Pan.instance.EnableLetters (true);
    }

    void OnHideFinsh(){
        // Only the mask turns off here; Currobj stays active at zero scale.
        MaskObj.SetActive (false);
        if(OnHideComplete != null){
            OnHideComplete.Invoke ();
        }
    }
}
