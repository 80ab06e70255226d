/*
 * The marker for an item's place. It is hidden on reset, shown and pulsed for a hint, and hidden
 * again when C_Item.f_SetOnMaket fills it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Point : MonoBehaviour {
	Vector3 m_StartScale;
	// Use this for initialization
	void Awake () {
		m_StartScale = transform.localScale;
	}
	
	public void f_StartPosition () {
		gameObject.SetActive(false);
	}

	public void f_ShowHint () {
		gameObject.SetActive(true);
		transform.localScale = new Vector3(transform.localScale.x * 1.3f, transform.localScale.y * 1.3f, transform.localScale.z);
		// It enlarges x and y by 1.3, then eases back at the same rate as C_Item while staying
		// visible.
		StartCoroutine("BackScaleItem");
	}

	IEnumerator BackScaleItem() {
		while (Vector3.Distance(transform.localScale, m_StartScale) > 0.01f) {
			transform.localScale = Vector3.Lerp(transform.localScale, m_StartScale, Time.deltaTime * 2);
			yield return null;
		}
		transform.localScale = m_StartScale;
		gameObject.SetActive(true);
	}

}
