/*
 * Uses the GestureTouchInputControl on the same object if none is set, then turns itself off on
 * its first Update.
 */
using UnityEngine;

public class GestureTouchInputDevice : MonoBehaviour {
	GestureTouchInputControl input;
	public ControlInput.GestureTouchDirection direction =new ControlInput.GestureTouchDirection();
	public KeyCode keycode;
	
	void Start(){
		if(input == null){
			input = GetComponent<GestureTouchInputControl>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		enabled = false;
	}
}
