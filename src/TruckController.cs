/*
 * Each physics tick turns the shared throttle and brake inputs into wheel torques. Motor torque
 * goes only to axles marked motor, and only with the engine on. Brake torque goes to axles marked
 * brake whatever the engine state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the bus's root: hands UIBusController's throttle and brake to the wheels.
/// </summary>
public class TruckController : MonoBehaviour
{
    public static bool motorPrendido;
    public List<AxleInfo> axleInfos;
    public float maxMotorTorque, maxBrakeTorque;

    public void PrenderMotor()
    {
        motorPrendido = !motorPrendido;
    }

    void FixedUpdate()
    {
        // Throttle 1 with a max of 400 gives 400; with the engine off it gives 0.
        float motor = motorPrendido ? UIBusController.inputAcelerar * maxMotorTorque : 0f;
        float brake = UIBusController.inputFrenar * maxBrakeTorque;

        foreach (AxleInfo axleInfo in axleInfos)
        {
            if (axleInfo.motor)
            {
                axleInfo.leftWheel.motorTorque = motor;
                axleInfo.rightWheel.motorTorque = motor;
            }
            if (axleInfo.brake)
            {
                axleInfo.leftWheel.brakeTorque = brake;
                axleInfo.rightWheel.brakeTorque = brake;
            }
        }
    }
}
