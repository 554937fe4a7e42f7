// Stand-in for the RCC asset-store car physics: holds its inputs and moves speed by one plain rule.
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn { Off, Left, Right }

    public float gasInput, brakeInput, steerInput, handbrakeInput, speed, maxspeed = 120, engineTorque = 1500, steerAngle = 30, indicatorTimer;
    public IndicatorsOn indicatorsOn;
    public Action onImpact = () => { };

    void FixedUpdate()
    {
        float dt = Time.deltaTime;
        speed = Math.Clamp(speed + (gasInput - brakeInput) * engineTorque * 0.01f * dt, 0, maxspeed);
        indicatorTimer = indicatorsOn == IndicatorsOn.Off ? 0 : (indicatorTimer + dt) % 1;
    }
}
