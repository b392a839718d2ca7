/*
 * Animates a nitro effect that spins and flickers, and shows or hides it together with its flare
 * and second nitro part. It starts hidden.
 */
using UnityEngine;

public class Nitro : MonoBehaviour
{
	public Transform _nitro_2;
	public Transform _flare;
	
	// Use this for initialization
	void Start ()
	{
		setVisible(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(0f,60f,0f,Space.World);
		// Each axis gets its own random scale from 0.07 to 0.13, so the shape jitters every frame.
		transform.localScale = new Vector3(0.1f+Random.value*0.06f-0.03f,0.1f+Random.value*0.06f-0.03f,0.1f+Random.value*0.06f-0.03f);
		if(_flare)
		{
			_flare.localScale = new Vector3(0.25f+Random.value*0.6f,1.0f,0.2f);
			_flare.position = transform.position;
		}
	}
	
	public void setVisible(bool _vis)
	{
		if(_flare)
		{
			_flare.gameObject.SetActive(_vis);
		}
		if(_nitro_2)
		{
			_nitro_2.gameObject.SetActive(_vis);
		}
		// Once this object is inactive its Update stops, so the flare stays where it was until the
		// effect is shown again.
		gameObject.SetActive(_vis);
	}
}
