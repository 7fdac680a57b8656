// Stand-in for Unity's UI package (UnityEngine.UI): the controls keep the values the scripts and
// the player set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public struct ColorBlock
	{
		public Color disabledColor;
	}

	public class Slider : Behaviour
	{
		public float value;
		public float maxValue;
		public ColorBlock colors;
	}

	public class Dropdown : Behaviour
	{
		public List<OptionData> options = new List<OptionData>();
		public int value;

		public class OptionData
		{
			public string text;
		}
	}
}
