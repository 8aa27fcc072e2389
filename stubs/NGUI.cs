// Stand-in for the NGUI widget kit: a label's text and a slider's value, as plain components.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
