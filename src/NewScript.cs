/*
 * Gives each plane, when it starts, the material at TextureChangeScript's current index.
 */
using UnityEngine;

public class NewScript : MonoBehaviour
{

	GameObject gameMngr;
	public Material[] _planeMat = new Material[4];
	
	void Start()
	{
		gameMngr = GameObject.Find("GameManager");
		gameObject.renderer.material = _planeMat[gameMngr.GetComponent<TextureChangeScript>()._matIdx];
	}
}
