/*
 * During a run, at each positive multiple of 1500 distance, picks one of four back scene materials
 * at random. The index is kept for newly started planes to copy.
 */
using UnityEngine;
using System.Collections;

public class TextureChangeScript : MonoBehaviour {

	GameObject backScene;
	public ScoreManager scoreManager;
	public Material[] _backSceneMat = new Material[4];
	public int _matIdx = 0;
	bool ran = true;
	
	void Start () 
	{
		ran = true;
		_matIdx = 0;
		backScene = GameObject.Find("Back Scene");
	}
	
	void Update () 
	{
		// Distance can stay on one value for several frames, so ran blocks another switch for one
		// second.
		if(gameObject.GetComponent<MainScript>().gameState == GameState.GameRunning && scoreManager.distance % 1500 == 0 & scoreManager.distance > 0 && ran)
		{
			_matIdx = Random.Range(0, 4);
			backScene.renderer.material = _backSceneMat[_matIdx];
			
			StartCoroutine(ResetToDefault());
			ran = false;
		}
	}
	
	IEnumerator ResetToDefault()
	{
		yield return new WaitForSeconds(1f);
		ran = true;
	}
}
