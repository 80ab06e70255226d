/*
 * Chooses and shows locations. f_NextLocation fades to black, disables every location and picks a
 * random one outside the recent list. It then enables and resets that location and fades back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Locations : MonoBehaviour {
	public List<C_Location> ml_locations = new List<C_Location>();
	[HideInInspector]public C_Location mc_location;
	int level = -1;
	List<C_Location> ml_lastlocas = new List<C_Location>();
	// Use this for initialization
	void Start () {
	
	}

	public void f_NextLocation() {
		StartCoroutine(Blackout(false));
	}

	public void f_SaveInList() {
			ml_lastlocas.Add(mc_location);
			// Keeps at most three recent locations, because adding a fourth drops the oldest.
			if (ml_lastlocas.Count == 4) {
			ml_lastlocas.RemoveAt(0);
		}
	}

	IEnumerator Blackout(bool inverse) {
		Material tempMaterial = Camera.main.GetComponentInChildren<Renderer>().material;
		Color tempColor = tempMaterial.GetColor("_Color");
		if (!inverse) {
			while (tempColor.a < 1) {
				yield return new WaitForEndOfFrame();
				tempColor.a += 0.04f;
				tempMaterial.SetColor("_Color", tempColor);
			}
			foreach (var CL in ml_locations) {
				CL.f_SetEnable(false);
			}
			bool isLast = true;
			// Rejection sampling: for example, with five locations and three recent ones, only two
			// can be picked.
			while (isLast) {
				isLast = false;
				level = Random.Range(0, ml_locations.Count);
				for (int i = 0; i < ml_lastlocas.Count; i++) {
					if (ml_lastlocas[i] == ml_locations[level]) {
						isLast = true;
					}
				}
			}
			mc_location = ml_locations[level].f_SetEnable(true);
			mc_location.f_New();
			StartCoroutine(Blackout(true));
		}
		else {
			if (inverse) {
				while (tempColor.a > 0) {
					yield return new WaitForEndOfFrame();
					tempColor.a -= 0.04f;
					tempMaterial.SetColor("_Color", tempColor);
				}
			}
		}
	}
}
