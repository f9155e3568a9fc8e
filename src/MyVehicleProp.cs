/*
 * Per-vehicle settings read by the garage: stats seeded into saved arrays, price, 1-based id and
 * color index, and parts it hides for display.
 */
using UnityEngine;

public class MyVehicleProp : MonoBehaviour {

	public float maxSpeed=150;
	public float handling=6;
	public float brake=6;
	
	public int vehId;
	public float price;
	public float healthBarHeight=12f;
	public bool isUnlocked;
	public bool isNOS;
	public GameObject body;
	public int colorId;
	public GameObject shadow;
	public GameObject face;
	public GameObject spotLight;
	public float height;
	public GameObject NOS;
	
	public GameObject LeftAttackPoint,RightAttackPoint,Shield;
}
