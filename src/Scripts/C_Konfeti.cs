/*
 * On a successful drop, f_Pusk moves the shared star object from C_Game.instance to the point,
 * plays its "Stars" animation and hides it 0.6 s later through Invoke. The Pusk coroutine drifts
 * one confetti piece toward a random offset within ±1 and a random rotation for 1.5 s, then hides
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Konfeti : MonoBehaviour {
	public List<GameObject> ml_Konfeti = new List<GameObject>();

	// Use this for initialization
	void Start () {
		foreach (var item in ml_Konfeti) {
			item.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void f_Pusk(Transform _parent) {
		var item = C_Game.instance.mh_stars;
		// A z of -5 keeps the stars in front of the items.
		item.transform.position = new Vector3(_parent.position.x, _parent.position.y, -5);
		item.SetActive(true);
		item.GetComponent<Animator>().Play("Stars");
		Invoke("f_stopStars", 0.6f);
	}
	void f_stopStars () {
		C_Game.instance.mh_stars.SetActive(false);
	}
	IEnumerator Pusk(Transform _konf) {
		var dTime = 0f;
		var newPos = new Vector3(_konf.position.x + Random.Range(-1f, 1), _konf.position.y + Random.Range(-1f, 1), _konf.position.z);
		// This quaternion is not normalized, but Quaternion.Lerp normalizes its result.
		var newRot = new Quaternion(Random.Range(-1f, 1), Random.Range(-1f, 1), Random.Range(-1f, 1), 1);

		while (dTime < 1.5f) {
			dTime += Time.deltaTime;
			_konf.position = Vector3.Lerp(_konf.position, newPos, Time.deltaTime);
			_konf.rotation = Quaternion.Lerp(_konf.rotation, newRot, Time.deltaTime);
			yield return null;
		}
		_konf.gameObject.SetActive(false);
	}
}
