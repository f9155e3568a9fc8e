using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tilts the body back and forth about z each frame while enabled. StopShake puts it back to the
/// plain 180-degree y rotation with no tilt until StartShake.
/// </summary>
public class BodyShake : MonoBehaviour
{
    bool isShake = true;
    IEnumerator shake;

    void OnEnable()
    {
        isShake = true;
        shake = ShakeVehicle();
        StartCoroutine(shake);
    }

    public void StopShake()
    {
        isShake = false;
        this.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        StopCoroutine(shake);
    }

    public void StartShake()
    {
        if (!isShake)
        {
            OnEnable();
        }
    }

    /// <summary>
    /// Sweeps the z tilt from -3 to 3 and back in 0.2 steps, one step per frame, so each half takes
    /// about 30 frames.
    /// </summary>
    IEnumerator ShakeVehicle()
    {
        while (isShake)
        {
            for (float i = -3; i < 3; i += 0.2f)
            {
                this.transform.localRotation = Quaternion.Euler(0, 180f, transform.localRotation.z + i);
                yield return null;
            }

            for (float i = 3; i > -3; i -= 0.2f)
            {
                this.transform.localRotation = Quaternion.Euler(0, 180f, transform.localRotation.z + i);
                yield return null;
            }
        }
    }
}
