using UnityEngine;
using UnityEngine.UI;

public class TipWnd : MonoBehaviour {
	public GameObject parent;
	public Text text;
	public void Close(){
		Utils.Log ("Close parent wnd");
		// Hides the assigned parent window, not this object; skipped when unassigned.
		if (parent != null) {
			Utils.D(parent);
		}
	}
}
