using UnityEngine;


public class Froggy : FroggyPlayer
{
	private float scale = 0.5f;
	
	void Awake()
	{
		Init();
	}
	
	public void SetScale(float scale)
	{
		this.scale = scale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The skeleton updates at unit scale. The scale field is applied afterwards.
		transform.localScale = new Vector3(1, 1, 1);
		UpdateFroggy();
		
		// dirty, but is the quickest solution
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
