// Stand-in for the vehicle-physics asset: Suspension (named only as an array element type), GlobalControl
// (world up direction) and F (math helper).
using System;
using UnityEngine;

public class Suspension : MonoBehaviour
{
}

public class GlobalControl : MonoBehaviour
{
	public static Vector3 worldUpDir = new Vector3(0f, 1f, 0f);
}

public static class F
{
	public static float PowNatural(float baseNum, float power)
	{
		return (float)Math.Pow(baseNum, power);
	}
}
