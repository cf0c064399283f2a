/*
 * Pools LineWord objects through a lazily created singleton: preLoad fills a queue with parked
 * instances, getItem hands one out at the origin or creates a new one when the queue is empty, and
 * DestroyItem resets a line and requeues it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineWordPoolManager {
	private static LineWordPoolManager instance = null;
	private Queue<LineWord> unUsedLineList = new Queue<LineWord>();
	private LineWordPoolManager () {
	}
	public static LineWordPoolManager Instance {
		get { 
			if (instance == null) {
				instance = new LineWordPoolManager ();
			}
			return instance;
		}
	}
	public void preLoad(int count){
		for (int i = 0; i < count; i++) {
			LineWord line = GameObject.Instantiate (MonoUtils.instance.lineWord);
			line.transform.localPosition = new Vector3 (1008611f, 0f, 0f);
			unUsedLineList.Enqueue (line);
		}
	}
	public LineWord getItem () {
		//不够了，创建一个
		if (unUsedLineList.Count == 0) {//list is be used up
			// Fresh instances skip the queue and are not moved to the origin.
			return GameObject.Instantiate (MonoUtils.instance.lineWord);
		}
		LineWord lineNew = unUsedLineList.Dequeue ();
		lineNew.transform.localPosition = Vector3.zero;
		return lineNew;
	}
	public void DestroyItem(LineWord line) {//return this line;
		// Stops a line from being queued twice, which would let getItem hand it to two callers.
		if (unUsedLineList.Contains(line)) {//if it is not used
			return;
		}
		// Parks the line at the position preLoad uses and clears its state so a reused line starts
		// empty.
		line.transform.localPosition = new Vector3 (1008611f,0f,0f);
		line.transform.parent = null;
		line.answer = string.Empty;
		line.cells.Clear ();
		line.isShown = false;
		line.IsRewardHit = false;
		line.numLetters = 0;
		unUsedLineList.Enqueue (line);
	}
}
