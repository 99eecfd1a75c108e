/*
 * Each frame, shows both buttons while any object in menu is active and hides them otherwise.
 * SetActive is called only when a button's state has to change.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {
	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;
	private bool anyMenuShown;

	void Update () {
		anyMenuShown = false;
		foreach (GameObject go in menu) {
			if (go.activeSelf)
				anyMenuShown = true;
		}
		if (anyMenuShown) {
			if (!btn1.activeSelf)
				btn1.SetActive (true);
			if (!btn2.activeSelf)
				btn2.SetActive (true);
		} else {
			if (btn1.activeSelf)
				btn1.SetActive (false);
			if (btn2.activeSelf)
				btn2.SetActive (false);
		}
	}
}
