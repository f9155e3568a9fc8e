// Stand-in for NGUI's UIPanel: a UI panel root; scripts only turn its object on and off.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
