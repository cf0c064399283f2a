using UnityEngine;

public class PopUpMainLanguageUI : BaseUI
{
    public Sprite GetCurrentFlag()
    {
        throw new System.NotImplementedException("issue 3 Start");
    }
}
