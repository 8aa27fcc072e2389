/*
 * Drives the UISlider on this object; Start fills it, ScoreManager passes health fractions.
 */
using UnityEngine;

public class ProgressBarScript : MonoBehaviour {

	UISlider slider;

	void Awake () 
	{
		slider = this.GetComponent<UISlider>();
		
		if(slider == null) 
		{
			return;
		}
	
	}
	
	void Start () 
	{
		SliderUpdate(1.0f);
	}
	
	public void SliderUpdate(float x)
	{
		slider.sliderValue = x;
	}
}
