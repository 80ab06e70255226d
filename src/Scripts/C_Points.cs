/*
 * Hides every point when a location starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_Points : MonoBehaviour {

	public List<C_Point> ml_Points = new List<C_Point>();

	// Use this for initialization
	void Start () {
		
	}

	public void f_New() {
		foreach (var item in ml_Points) {

			item.f_StartPosition();
		}
	}
}
