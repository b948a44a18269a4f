/*
 * Turns device tilt into per-frame forces scaled by 14 and Time.deltaTime; X and Y read swapped
 * tilt axes, negated.
 */
using UnityEngine;

public class Accelerometer : MonoBehaviour
{
    public static float GetAccForceX() { return (-Input.acceleration.y * 14) * Time.deltaTime; }
    public static float GetAccForceY() { return (-Input.acceleration.x * 14) * Time.deltaTime; }
    public static float GetAccForceZ() { return (Input.acceleration.z * 14) * Time.deltaTime; }
}
