/*
 * Shows or hides target to match the current input scheme, rechecking whenever UICamera reports a
 * change.
 */
using UnityEngine;

public class UIShowControlScheme : MonoBehaviour
{
	public GameObject target;
	public bool mouse = false;
	public bool touch = false;
	public bool controller = true;
	
	/// <summary>
	/// Calling OnScheme at once sets the state before any change arrives; OnDisable unsubscribes,
	/// so a disabled object gets no calls.
	/// </summary>
	void OnEnable () { UICamera.onSchemeChange += OnScheme; OnScheme(); }
	void OnDisable () { UICamera.onSchemeChange -= OnScheme; }
	
	void OnScheme ()
	{
		if (target != null)
		{
			UICamera.ControlScheme scheme = UICamera.currentScheme;
			
			if (scheme == UICamera.ControlScheme.Mouse)
			{
				target.SetActive(mouse);
			}
			else if (scheme == UICamera.ControlScheme.Touch)
			{
				target.SetActive(touch);
			}
			else if (scheme == UICamera.ControlScheme.Controller)
			{
				target.SetActive(controller);
			}
		}
	}
}
