/*
 * Marks a button with its kind; Click restores the scale saved in Awake and returns that kind.
 */
using UnityEngine;

public class C_Buttons : MonoBehaviour {
	public C_ButtonTypes.me_ButtonType m_ButtonType;
	Vector3 m_StartScale;

	void Awake () {
		m_StartScale = transform.localScale;
	}

	public C_ButtonTypes.me_ButtonType Click () {
		transform.localScale = m_StartScale;
		return m_ButtonType;
	}
}
