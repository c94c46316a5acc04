/*
 * Displays Utils.AppVersion in a label; Hide passes this object to Utils.D.
 */
using UnityEngine;
using UnityEngine.UI;

public class StdAbout : MonoBehaviour {
	public Text verText;
	public GameObject updatebutton;
	void Start(){
		verText.text = "当前版本：" + Utils.AppVersion;
	}

	public void Hide(){
		Utils.D (gameObject);
	}

}
