// Stand-in for the Curved World shader asset's global controller: only the Y bend value, which
// nothing here draws with.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	public class CurvedWorld_GlobalController : MonoBehaviour
	{
		public float _V_CW_Y_Bend_Size_GLOBAL;
	}
}
