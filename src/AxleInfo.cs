using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity can save these fields and show them for editing in the inspector.
/// </summary>
[Serializable]
public class AxleInfo {
	public WheelCollider leftWheel;
	public WheelCollider rightWheel;
	public bool motor;	//Mark if this is a wheel with a motor on it.
	public bool steering;	//Mark if this is a wheel with a steering on it.
	public bool brake;		//Mark if this is a wheel with a brake on it.
}
