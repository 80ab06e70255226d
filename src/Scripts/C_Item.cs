/*
 * A draggable piece that remembers its home local position and scale. It follows the pointer while
 * held, snaps onto its point when placed, or eases back home. m_SetOnMaket marks it as placed and
 * blocks further dragging. Its coroutines are started and stopped by their string names, so those
 * names must match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Item : MonoBehaviour {
	public Vector3 m_Start;
	public Vector3 m_StartScale;
	public bool	m_SetOnMaket;

	void Awake () {
		// These home values are overwritten by C_Location.f_NextItem once the item is moved onto a
		// target.
		m_Start = transform.localPosition;
		m_StartScale = transform.localScale;
	}

	public  void f_Move () {
		if (!m_SetOnMaket) {
			var touch_position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// A z of -5 draws the held item in front, and it is shown at unit scale while dragged.
			transform.position = new Vector3 (touch_position.x, touch_position.y, -5);
			transform.localScale = Vector3.one;
		}
	}

	public void f_StopCoroutines() {
		StopCoroutine("BackScaleItem");
		StopCoroutine("BackItem");
	}

	public void f_SetOnMaket(Transform _point) {
		m_SetOnMaket = true;
		gameObject.SetActive(true);
		gameObject.transform.position = _point.transform.position;
		// The point marker is hidden once its item sits on it.
		_point.gameObject.SetActive(false);
		StopCoroutine("BackScaleItem");
	}

	public void f_StartPosition () {
		transform.localPosition = m_Start;
		transform.localScale = m_StartScale;
		m_SetOnMaket = false;
		// Deactivates the item, so it stays hidden until f_NextItem shows it on a target.
		gameObject.SetActive(false);
	}

	public void f_MoveBack() {
		StartCoroutine("BackItem");
	}

	public void f_ShowHint () {
		transform.localScale = new Vector3(transform.localScale.x * 1.3f, transform.localScale.y * 1.3f, transform.localScale.z);
		StartCoroutine("BackScaleItem");
	}

	IEnumerator BackScaleItem() {
		while (Vector3.Distance(transform.localScale, m_StartScale) > 0.01f) {
			// Eases toward the home scale, closing about 3% of the gap per frame at 60 fps, and
			// snaps once within 0.01.
			transform.localScale = Vector3.Lerp(transform.localScale, m_StartScale, Time.deltaTime * 2);
			yield return null;
		}
		transform.localScale = m_StartScale;
	}

	IEnumerator BackItem() {
		while (Vector3.Distance(transform.localPosition, m_Start) > 0.05f) {
			// A factor of 10 closes about 17% of the gap per frame at 60 fps; the item snaps home
			// once within 0.05.
			transform.localPosition = Vector3.Lerp(transform.localPosition, m_Start, Time.deltaTime * 10);
			transform.localScale = Vector3.Lerp(transform.localScale, m_StartScale, Time.deltaTime * 10);
			yield return null;
		}
		transform.localPosition = m_Start;
		transform.localScale = m_StartScale;
	}
}
