/*
 * Once f_Pull is called, moves the object up a random 0.02 to 0.1 units a second, every frame,
 * until stopped.
 */
using System.Collections;
using UnityEngine;

public class C_Bubble : MonoBehaviour {
	float m_Speed;

	public void f_Pull () {
		m_Speed = Random.Range(0.02f, 0.1f);
		StartCoroutine("Pull");
	}

	IEnumerator Pull () {
		while (true) {
			transform.position += new Vector3(0, m_Speed * Time.deltaTime, 0);
			yield return null;
		}
	}
}
