// Stand-in for the Control Freak touch-control package: the scene's controller and its named
// controls keep their size and their hidden and disabled state; nothing is drawn or touched.
using UnityEngine;

public static class CFInput
{
	public static TouchController ctrl;
}

public class TouchController : MonoBehaviour
{
	public TouchStick[] sticks = new TouchStick[0];
	public TouchZone[] touchZones = new TouchZone[0];

	void Awake()
	{
		CFInput.ctrl = this;
	}

	public TouchStick GetStick(string name)
	{
		foreach (var stick in sticks) if (stick.name == name) return stick;
		return null;
	}

	public TouchZone GetZone(string name)
	{
		foreach (var zone in touchZones) if (zone.name == name) return zone;
		return null;
	}
}

public class TouchableControl
{
	public string name;
	public bool hidden, disabled;
	public void Hide() { hidden = true; }
	public void Show() { hidden = false; }
	public void Enable() { disabled = false; }
	public void Disable() { disabled = true; }
}

public class TouchStick : TouchableControl
{
	public float sizeCm;
}

public class TouchZone : TouchableControl
{
	public Vector2 sizeCm;
}
