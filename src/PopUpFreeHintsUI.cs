/*
 * Offers a coin reward for turning on notifications after a level. If notifications are already
 * on, Yes pays at once; otherwise it enables them and sets a wait flag that Update polls each
 * frame, paying once when they open. Payment goes through the coin animation when a coin script
 * exists, and otherwise straight into the stored coins. Each paying path then starts the next
 * level and hides. On Android the back key acts as No.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpFreeHintsUI : BaseUI
{
    PlayUI playui;
    public Text DesText;
    bool waitForOpenNotify = false;
    public int coins = 25;
    public override void Show()
    {
        coins = CurrencyController.getCoinsByNotification();
        DesText.text = string.Format(LocalizedLanguage.Instance.GetLocalStr("turn_on_notifications_hint", string.Empty), coins.ToString());
        if (null == playui)
        {
            playui = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
        }

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnPressYesHandler()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        if (NotificationManager.Instance.Opened())
        {
            if (waitForOpenNotify)
            {
                return;
            }
            if (UIManager.Instance.CoinsScript() != null)
            {
                UIManager.Instance.CoinsScript().PlayGetCoinsEct(coins);
            }
            else
            {
                CurrencyController.setCoins(CurrencyController.getCoins() + coins);
            }
            GameLevelController.Instance.StartNextLevel();
            Hide();
        }
        else
        {
            NotificationManager.Instance.SetEnable(true);
            waitForOpenNotify = true;
            NotificationManager.Instance.Init();
        }
    }

    public void OnpressNoHandler()
    {
        Sound.instance.PlayButton(Sound.Button.Default);
        // Declining ends a wait for notifications that a yes started, so they pay nothing later.
        waitForOpenNotify = false;
        NotificationManager.Instance.SetEnable(true);
        GameLevelController.Instance.StartNextLevel();
        Hide();
    }

    public void Update()
    {
        if (waitForOpenNotify && NotificationManager.Instance.Opened())
        {
            if (UIManager.Instance.CoinsScript() != null)
            {
                UIManager.Instance.CoinsScript().PlayGetCoinsEct(coins);
            }
            else
            {
                CurrencyController.setCoins(CurrencyController.getCoins() + coins);
            }
            GameLevelController.Instance.StartNextLevel();
            Hide();
            // Clearing the flag stops Update from paying on later frames.
            waitForOpenNotify = false;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnpressNoHandler();
            }
        }
    }
}
