/*
 * Moves a one-dimensional speed each frame from the stored throttle, brake and handbrake inputs,
 * then derives the display gear and the rpm from where that speed falls among gearSpeeds. The
 * setters only store their inputs, and Update applies them.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    public float acceleration = 6f;
    public float brakeForce = 12f;
    public float handBrakeForce = 20f;
    public float maxReverseSpeed = 8f;
    public float maxSteerAngle = 35f;
    public float[] gearSpeeds = { 8f, 15f, 22f, 30f };//top speed of each gear, the last is the vehicle's
    public float idleRpm = 800f;
    public float maxRpm = 6000f;

    public float speed;
    public int dispGear = 1;
    public float rpm;
    public float steerAngle;

    private float race;
    private float brake;
    private bool isHandBrake;

    public void setRaceValue(float race)
    {
        this.race = race;
    }

    public void handBrake(float brake)
    {
        this.brake = brake;
    }

    public void ishandBrake(bool isBrake)
    {
        isHandBrake = isBrake;
    }

    public void setSteerValue(float steer)
    {
        steerAngle = steer * maxSteerAngle;
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Rigidbody>().isKinematic)
        {
            speed = 0;
        }
        else
        {
            speed += race * acceleration * Time.deltaTime;
            float slowDown = (brake * brakeForce + (isHandBrake ? handBrakeForce : 0)) * Time.deltaTime;
            // MoveTowards toward 0 lets braking stop the bus but never reverse it; a full brake
            // takes 0.24 off per frame. The clamp keeps speed between -8 and the last gear's top
            // speed, 30.
            speed = Mathf.Clamp(Mathf.MoveTowards(speed, 0, slowDown), -maxReverseSpeed, gearSpeeds[gearSpeeds.Length - 1]);
        }

        dispGear = 1;
        // The gear rises while the speed exceeds the current gear's top speed. At 20: 20 > 8 gives
        // gear 2, 20 > 15 gives gear 3, and 20 ≤ 22 stops the loop.
        while (dispGear < gearSpeeds.Length && Mathf.Abs(speed) > gearSpeeds[dispGear - 1])
        {
            dispGear++;
        }
        float gearLow = dispGear == 1 ? 0 : gearSpeeds[dispGear - 2];
        // Rpm is the position within the gear's band. At 20 in gear 3, (20-15)/(22-15) ≈ 0.71,
        // giving about 4514. At speed 0 the rpm is 800, the idle rpm.
        rpm = Mathf.Lerp(idleRpm, maxRpm, (Mathf.Abs(speed) - gearLow) / (gearSpeeds[dispGear - 1] - gearLow));
    }
}
