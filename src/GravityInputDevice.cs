using UnityEngine;

/// <summary>
/// Looks up a sibling GravitySensorControl if none is assigned, then disables itself.
/// </summary>
public class GravityInputDevice : MonoBehaviour {
	public GravitySensorControl input;
	public KeyCode keycode;
	
	void Start(){
		if(input == null){
			input = GetComponent<GravitySensorControl>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Disables the component after the first frame.
		enabled = false;
	}
}
