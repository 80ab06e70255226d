/*
 * One playable location, with items and points paired by list index and target slots where
 * unplaced items appear. f_New resets items and points and fills each target. A correct drop
 * places the item, plays effects and refills a freed target, while a wrong drop sends the item
 * back. f_ShowHint cancels any shown hint and restarts an 8 s wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Location : MonoBehaviour {
	public List<C_Target> ml_target = new List<C_Target>();
	public C_Items mc_items;
	public C_Points mc_points;
	public C_Sound mc_Sound;
	public C_Konfeti mc_Konfeti;
	bool m_Wait;
	C_Item mc_ItemWait;
	C_Point mc_PointWait;

	// Use this for initialization
	void Start () {
	
	}

	public void f_New() {
		mc_items.f_New();
		mc_points.f_New();
		for (var i = 0; i < ml_target.Count; i++) {
			// Clearing the slot first lets f_NextItem treat it as empty and fill it.
			ml_target[i].mc_item = null;
			f_NextItem();
		}
	}

	public C_Location f_SetEnable (bool _flag) {
		gameObject.SetActive(_flag);
		return this;
	}

	public bool f_isEndLoc() {
		var result = true;
		foreach (var item in mc_items.ml_items) {
			if (!item.m_SetOnMaket) {
				result = false;
			}
		}
		return result;
	}

	public void f_ShowHint() {
		m_Wait = false;
		StopCoroutine("_Wait");	
		StopCoroutine("ShowHint");	
		if (mc_ItemWait != null && !mc_ItemWait.m_SetOnMaket) {
			mc_ItemWait.f_StartPosition();
		}
		if (mc_PointWait != null && !mc_ItemWait.m_SetOnMaket) {
			mc_PointWait.f_StartPosition();
		}
		// After 8 s _Wait sets m_Wait, the flag that keeps ShowHint's loop running.
		StartCoroutine("_Wait");
	}

	public void f_NextItem() {
		C_Item temp = null;
		bool isSet = true;
		// _full counts unplaced items. With fewer than three, no item is chosen and the freed
		// target stays empty. Otherwise random picks repeat until the item is in no target.
		int _full = 0;
		for (var i = 0; i < mc_items.ml_items.Count; i++) {
			if (!mc_items.ml_items[i].m_SetOnMaket) {
				_full++;
			}
		}
		if (_full < 3) {
			isSet = false;
		}
		while (isSet) {
			isSet = false;
			temp = mc_items.f_NextItem();
			for (var i = 0; i < ml_target.Count; i++) {
				if (ml_target[i].mc_item == temp) {
					isSet = true;
					break;
				}
			}
		}
		C_Target target = null;
		// Takes the first target that is empty or whose item has been placed.
		for (var i = 0; i < ml_target.Count; i++) {
			if (ml_target[i].mc_item == null) {
				target = ml_target[i];
				break;
			}
			if (ml_target[i].mc_item.m_SetOnMaket) {
				target = ml_target[i];
				break;
			}
		}
		if (target != null && temp != null) {
			temp.transform.position = target.transform.position;
			temp.gameObject.SetActive(true);
			target.mc_item = temp;
			// The item's home becomes the target, so a failed drop returns it there.
			temp.m_Start = temp.transform.localPosition;
			temp.m_StartScale = temp.transform.localScale;
		}
	}

	public void f_CompareItem(C_Item mc_item) {
		if (mc_item != null && !mc_item.m_SetOnMaket) {
		int i = mc_items.ml_items.IndexOf(mc_item);
		// The point for an item has the same index as the item, so ml_Points must line up with
		// ml_items.
		var posPoint = mc_points.ml_Points[i].transform;
		var touch_position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// A drop counts if it lands within 0.3 world units of the point in x and y.
		if (Vector2.Distance(new Vector2(posPoint.position.x, posPoint.position.y), new Vector2(touch_position.x, touch_position.y)) < 0.3f) {
			mc_item.f_SetOnMaket(posPoint);
			mc_Sound.PlayAction(3);
			mc_Konfeti.f_Pusk(posPoint);
			f_NextItem();
		} else {
			mc_item.f_MoveBack();
			mc_Sound.PlayAction(4);
		} 
		}
	}

	IEnumerator _Wait() {
		yield return new WaitForSeconds(8);
		m_Wait = true;
	}

	IEnumerator ShowHint() {
		while (m_Wait) {
			mc_ItemWait = mc_items.f_ShowHint();
			mc_PointWait = mc_points.ml_Points[mc_items.ml_items.IndexOf(mc_ItemWait)];
			mc_PointWait.f_ShowHint();
			yield return new WaitForSeconds(5);
		}
	}
}
