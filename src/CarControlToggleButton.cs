/*
 * Cycles the player's vehicle between simple, touch and tilt control on each click and shows only
 * the input panel that matches the mode.
 */
using UnityEngine;

public class CarControlToggleButton : MonoBehaviour {
	
	public GameObject PanelPC;
	public GameObject PanelTilt;
	public GameObject PanelTouch;
	private VehicleControl vehController;
	public int controlmode=1;
	
	// Use this for initialization
	void Start () {
		// The increment runs before the panel is chosen, so the default of 1 opens on mode 2, the
		// touch panel.
		this.controlmode++;
		vehController = GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleControl>();
		if(controlmode == 1){
			PanelPC.SetActive(true);
			PanelTilt.SetActive(false);
			PanelTouch.SetActive(false);
		}
		else if(controlmode == 2){
			PanelPC.SetActive(false);
			PanelTilt.SetActive(false);
			PanelTouch.SetActive(true);
		}
		else if(controlmode == 3){
			PanelPC.SetActive(false);
			PanelTilt.SetActive(true);
			PanelTouch.SetActive(false);
		}
		
	}
	
	void OnClick(){
		// Wraps the cycle: at 3 it resets to 0 so the increment gives 1 (simple); from 1 or 2 it
		// steps to the next mode.
		if(controlmode > 2){
			controlmode = 0;
		}
		this.controlmode++;
		if(controlmode == 1){
			vehController.controlMode = ControlMode.simple;
			PanelPC.SetActive(true);
			PanelTilt.SetActive(false);
			PanelTouch.SetActive(false);
		}
		else if(controlmode == 2){
			vehController.controlMode = ControlMode.touch;
			PanelTilt.SetActive(false);
			PanelTouch.SetActive(true);
			PanelPC.SetActive(false);
		}
		else if(controlmode == 3){
			vehController.controlMode = ControlMode.tilt;
			PanelTilt.SetActive(true);
			PanelTouch.SetActive(false);
			PanelPC.SetActive(false);
		}
	}
}
