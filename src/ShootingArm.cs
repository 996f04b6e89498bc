/*
 * Each frame moves the arm's local z rotation halfway toward the angle from setRotAngle, taking
 * the shorter way round.
 */
using UnityEngine;

public class ShootingArm : MonoBehaviour
{
    public void setRotAngle(float angle)
    {
        finalRotation = angle;
    }
    private float finalRotation;
    void Update()
    {
        if (transform.localEulerAngles.z != finalRotation)
        {
            transform.localEulerAngles = new Vector3(0, 0,
            Mathf.LerpAngle(transform.localEulerAngles.z, finalRotation, .5f));
        }
    }   
}
