/*
 * Holds one location's items and supports three uses: resetting them all, picking a random
 * unplaced item, or hinting the first unplaced item.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class C_Items : MonoBehaviour {
	public List<C_Item> ml_items = new List<C_Item>();

	// Use this for initialization
	void Start () {
		
	}

	public void f_New() {
		foreach (var item in ml_items) {
			item.f_StartPosition();
		}
	}

	public C_Item f_NextItem () {
		C_Item temp = null;
		bool isSet = true;
		while (isSet) {
			isSet = false;
			// Retries random picks until it finds an unplaced item; C_Location calls it only while
			// at least three items are unplaced.
			temp = ml_items[Random.Range(0, ml_items.Count)];
			if (temp.m_SetOnMaket) {
				isSet = true;
			}
		}
		return temp;
	}

	/// <summary>
	/// Returns null when every item is placed.
	/// </summary>
	public C_Item f_ShowHint() {
		C_Item temp = null;
		foreach (var item in ml_items) {
			if (!item.m_SetOnMaket) {
				item.f_ShowHint();
				temp = item;
				break;	
			}
		}
		return temp;
	} 
}
