/*
 * Plays the coin reward effect and credits coins to the player in small steps. PlayGetCoinsEct
 * starts the particle flight and adds to the pending total; Update waits more than one second
 * after it, then starts AddCoins. AddCoins pays the pending total over up to 20 steps 0.04 seconds
 * apart, with the coin animators here, in the level-pass popup and in the main UI running only
 * during payout. Start looks both UIs up in UIManager, so they must be registered first.
 */
using System.Collections;
using UnityEngine;

public class CoinsAniManager : MonoBehaviour
{
    public ParticleSystemMove CoinsParticle;

    public Animator CoinsIcon, CoinsTextAin;

    public Transform CoinsFlyFinish;
    public Transform ParentTF;


    private bool PlayCoinsFlyInAnimate;
    private long CoinsAdd;

    private long coinsPerStep;
    private int step;


    private float CoinsAnimatePlayLastTime;

    private PopupLevelPassUI levelPassui;
    private MainUI mainUI;

    WaitForSeconds waitForSeconds = new WaitForSeconds(0.04f);

    void Start()
    {
        levelPassui = UIManager.Instance.DicUI[UIManager.Instance.PopupLevelPassUIName] as PopupLevelPassUI;
        mainUI = UIManager.Instance.DicUI[UIManager.Instance.MainUIName] as MainUI;
    }

    void Update()
    {
        if (PlayCoinsFlyInAnimate && (Time.time - CoinsAnimatePlayLastTime) > 1)
        {
            CoinsAddAction();

            PlayCoinsFlyInAnimate = false;
        }
    }

    public void SetParameter(bool IsPlayAni, int coins)
    {
        PlayCoinsFlyInAnimate = IsPlayAni;
        // Amounts add up; the next AddCoins run pays out the whole pending total.
        CoinsAdd += coins;
    }

    public void PlayGetCoinsEct(int coins)
    {
        if (coins > 0)
        {
            PlayCoinsFlyInAnimate = true;
            CoinsAnimatePlayLastTime = Time.time;

            CoinsParticle.gameObject.SetActive(true);
            CoinsParticle.Play(transform, CoinsFlyFinish, 8);

            CoinsAdd += coins;
        }
    }

    private void CoinsAddAction()
    {
        StartCoroutine(AddCoins());
    }

    IEnumerator AddCoins()
    {
        AddCoinsAnimatorsPlay(true);

        int divisions = 20;

        if (CoinsAdd > divisions)
        {
            // For 105 coins: 20 steps of 5 pay 100, and the remaining 5 are paid after the loop.
            coinsPerStep = CoinsAdd / divisions;
        }
        else
        {
            // For 7 coins this gives 7 steps of 1; with 0 coins the loop does not run.
            divisions = (int)CoinsAdd;
            coinsPerStep = 1;
        }

        step = 0;

        while (step < divisions)
        {
            CurrencyController.increaseCoins((int)coinsPerStep);

            CoinsAdd -= coinsPerStep;

            yield return waitForSeconds;
            step++;
        }

        // Coins added while the loop was waiting are also paid here.
        if (CoinsAdd > 0)
        {
            CurrencyController.increaseCoins((int)CoinsAdd);
            CoinsAdd = 0;
        }

        AddCoinsAnimatorsPlay(false);

        CoinsParticle.gameObject.SetActive(false);
    }

    public void AddCoinsAnimatorsPlay(bool Enable)
    {
        CoinsTextAin.enabled = Enable;
        CoinsIcon.enabled = Enable;

        levelPassui.CoinsIconAni.enabled = Enable;
        levelPassui.CoinsTextAni.enabled = Enable;

        mainUI.CoinsIconAni.enabled = Enable;
        mainUI.CoinsTextAni.enabled = Enable;
    }
}
