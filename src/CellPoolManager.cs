/*
 * Recycles Cell objects through a lazily created singleton that keeps a FIFO queue of inactive
 * cells. preLoad fills the queue with disabled clones of MonoUtils.instance.cell. getItem dequeues
 * a cell and reactivates it. DestroyItem resets the cell's lines, flags, letter, animation,
 * colours and background, detaches and disables it, then enqueues it for the next getItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CellPoolManager
{
    private static CellPoolManager instance = null;
    private Queue<Cell> unUsedCellList = new Queue<Cell>();

    private CellPoolManager()
    {
        
    }

    public static CellPoolManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new CellPoolManager();
            }
            return instance;
        }

    }

    public void preLoad(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Cell cell = GameObject.Instantiate(MonoUtils.instance.cell);
            cell.gameObject.SetActive(false);
            unUsedCellList.Enqueue(cell);
        }
    }

    public Cell getItem()
    {
        // An empty queue is not an error: the pool grows on demand by cloning the template, and
        // that cell joins the queue only once it is passed to DestroyItem.
        if (unUsedCellList.Count == 0)
        {
            return GameObject.Instantiate(MonoUtils.instance.cell);
        }

        Cell cell = unUsedCellList.Dequeue();
        cell.gameObject.SetActive(true);
        return cell;
    }
    public void DestroyItem(Cell cell)
    {
        // Contains scans the whole queue; a cell released twice is ignored, so it cannot be queued
        // twice and handed to two callers.
        if (unUsedCellList.Contains(cell))
        {
            return;
        }

        cell.gameObject.SetActive(false);
        cell.transform.parent = null;
        cell.lines.Clear();
        cell.IsReward = false;
        cell.isShown = false;
        cell.hideDailyIcon();
        cell.dailyTouchState = Cell.TouchState_None;
        cell.letter = string.Empty;
        cell.Letter_Ani.SetTrigger("NULL");
        cell.Frame.SetColorAlpha(1);
        cell.letterText.text = string.Empty;
        cell.letterText.color = Color.white;
        if (cell.CellBG.activeSelf)
        {
            cell.CellBG.SetActive(false);
        }
        unUsedCellList.Enqueue(cell);
    }
}
