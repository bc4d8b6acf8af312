using UnityEngine;

/// <summary>
/// Values and parts of a car, as its prefab holds them; the garage and the race read them.
/// </summary>
public class Car : MonoBehaviour {

	public float MaxSpeed;
	public float Power;
	public float Weight;
	public int Gears;
	public int Class;
	public int Coast;

	public GameObject Body;
	public GameObject FrontWheels;
	public GameObject BackWheels;
	public GameObject FrontLights;
	public Transform SpoilerPos;
	public Transform[] WheelPos;
	public float[] SuspentionPos;
	public Light Neon;
	public Material CarPaint;
	public Material GlassColor;
}
