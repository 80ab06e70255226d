using UnityEngine;

public class C_Target : MonoBehaviour {
	/// <summary>
	/// The item currently shown at this slot, or null when empty. A placed item frees the slot.
	/// </summary>
	public C_Item mc_item;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
