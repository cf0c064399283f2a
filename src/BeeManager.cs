/*
 * Flies a bee icon from a cell to a slot in a row of bee items during a daily puzzle, and sends
 * cleared cells' bees out to points on a ring. ShowBeeFlyAni picks the slot from the number of
 * bees caught, starts an iTween path move and names BeeFlyAniCallBack as its completion handler,
 * which reveals that slot's item. ClearBeeFlyAni queues cells and moves each one's bee to the next
 * Node; ClearBeeCallBack hides them in the same order. SetBeeShowNum resets the row for a level,
 * and SetPos spaces the five nodes on a circle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BeeManager : MonoBehaviour
{
    public ParticleSystem[] Circle = new ParticleSystem[5];
    public RectTransform MFParent;


    public List<MFItem> ListBeeItem = new List<MFItem>();
    public GameObject DailyNumObj;
    public Text DailyNumText;

    public List<GameObject> Node = new List<GameObject>();
    public PlayUI playUI;

    private int NodeIndex = 0;
    public Animation BeeAni;
    private bool IsMove;

    private Vector3 LastPos;
    private float LastTime = -1;

    private List<Cell> ClearBeeAwayList = new List<Cell>();


    public void ShowBeeFlyAni(Cell cell)
    {
        // Slots are zero-based, so with 3 bees caught the bee flies to slot 2; zero caught is
        // clamped to slot 0.
        BeeNum = DailyController.getBeeCatched()-1;
        if (BeeNum < 0)
        {
            BeeNum = 0;
        }
        NodeIndex = 0;
        cell.hideDailyIcon();

        BeeAni.transform.position = cell.transform.position;
        BeeAni.gameObject.SetActive(true);

        // Matching the scale of the board lines keeps the flying bee the same size as the board
        // pieces.
        BeeAni.transform.localScale = playUI.lines[0].transform.localScale;

        for (int i = 0; i < ListBeeItem.Count;i++)
        {
            if (ListBeeItem[i].IsFinish == false)
            {
                // The path runs from the start, to a point 100 units straight above it, then to
                // the slot; all three are local positions because the move uses isLocal.
                Vector3 p = new Vector3(BeeAni.transform.localPosition.x, BeeAni.transform.localPosition.y + 100, 0);
                paths = new Vector3[] { BeeAni.transform.localPosition, p, ListBeeItem[BeeNum].transform.localPosition };

                IsMove = true;

                BeeAni.CrossFade("Fly");

                LastPos = BeeAni.gameObject.transform.position;
                // After 2 seconds iTween calls BeeFlyAniCallBack by name on this manager's
                // gameObject.
                iTween.MoveTo(BeeAni.gameObject, iTween.Hash("path", paths, "time", 2f, "isLocal", true, "oncomplete", "BeeFlyAniCallBack", "oncompletetarget", gameObject));

                // The break means each call marks at most one item and starts at most one flight.
                ListBeeItem[i].IsFinish = true;
                break;
            }
        }

    }
    private void OnDrawGizmos()
    {
        iTween.DrawLine(paths, Color.blue);

        iTween.DrawPath(paths, Color.red);
    }

    public void BeeFlyAniCallBack()
    {
        IsMove = false;

        // BeeNum is shared with ShowBeeFlyAni, so this reveals the slot chosen when the flight
        // started.
        ListBeeItem[BeeNum].item.SetActive(true);
        BeeAni.gameObject.SetActive(false);
    }

    void Update()
    {
        if (IsMove)
        {
            BeeAni.transform.localEulerAngles = new Vector3(0, 0, BeeAni.transform.localEulerAngles.y - 360);
        }
    }


    public void ClearBeeFlyAni(Cell cell)
    {
        ClearBeeAwayList.Add(cell);

        // Node positions come from SetPos, so SetBeeShowNum must have run for a daily level first.
        iTween.MoveTo(cell.BeeAni.gameObject, iTween.Hash("position", Node[NodeIndex % Node.Count].transform.localPosition, "time", 3f, "isLocal", true, "oncomplete", "ClearBeeCallBack", "oncompletetarget", this.gameObject));
        // Each clear uses the next node, going round the nodes; ShowBeeFlyAni starts them again.
        NodeIndex++;
    }

    void ClearBeeCallBack()
    {
        // Every move takes the same time, so the callbacks arrive in the order the moves started:
        // each one hides the earliest cell still flying.
        ClearBeeAwayList[0].hideDailyIcon();
        ClearBeeAwayList.RemoveAt(0);
    }

    /// <summary>
    /// 72 degrees is a fifth of a turn, so the five nodes sit evenly on the circle.
    /// </summary>
    float delta = 72;
    float angle = 90f;
    float RADIUS = 2000f;

    private int BeeNum = 0;

    public void SetBeeShowNum(GameLevel level)
    {
        ///隐藏
        for (int i = 0; i < ListBeeItem.Count; i++)
        {
            ListBeeItem[i].Reset();
            ListBeeItem[i].gameObject.SetActive(false);
        }

        playUI.TitleAni.gameObject.SetActive(true); 
        DailyNumObj.SetActive(false);

        ///重新显示
        if (level != null && level.dailyPosList != null && playUI.mIsDaily)
        {
            for (int i = 0; i < level.dailyPosList.Count; i++)
            {
                ListBeeItem[i].gameObject.SetActive(true);
            }

            // The row shifts 25 units left per item, e.g. 4 items give an x of 325 - 100 = 225.
            MFParent.anchoredPosition = new Vector2(325 - level.dailyPosList.Count * 25, 0);
            SetPos();

            DailyNumText.text = GameLevelController.Instance.dailyStepsLeft.ToString();
            DailyNumObj.SetActive(true);


            playUI.TitleAni.gameObject.SetActive(false);
        }

        // Bees already caught show at once, so returning to a daily level restores its progress.
        if (DailyController.getBeeCatched() > 0)
        {
            for (int i = 0; i < DailyController.getBeeCatched(); i++)
            {
                ListBeeItem[i].Show();
            }
        }
    }

    private Vector3[] paths = new Vector3[3];

    private void SetPos()
    {
        // With angle starting at 90, nodes land at 90, 162, 234, 306 and 378 degrees at radius
        // 2000; angle is never reset, but five steps of 72 add a full turn, so later calls give
        // the same points.
        for (int i = 0; i < 5; i++)
        {
            float ang = angle * Mathf.PI / 180f;

            var x = Mathf.Cos(ang);
            var y = Mathf.Sin(ang);
            Vector3 p = RADIUS * new Vector3(x, y, 0);
            Node[i].transform.localPosition = p;
            angle += delta;
        }
    }
}
