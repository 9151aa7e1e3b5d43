/*
 * Shows a splash with a rating label. Init stores the tap rating, swaps any previous label for a
 * fresh copy of the matching template parented to this object, and plays the splash's first
 * animation. OnGameStart moves all four templates far below view.
 */
using UnityEngine;

public class WaterSplash : MonoBehaviour {
	

	public PackedSprite ps_bad;
	public PackedSprite ps_good;
	public PackedSprite ps_perfect;
	public PackedSprite ps_ace;
	
	Frog.eTapType type;
	
	PackedSprite actualTap;
	
	public void OnGameStart()
	{
		ps_bad.transform.localPosition = new Vector3(0, -10000, 0);
		ps_good.transform.localPosition = new Vector3(0, -10000, 0);
		ps_perfect.transform.localPosition = new Vector3(0, -10000, 0);
		ps_ace.transform.localPosition = new Vector3(0, -10000, 0);
	}
	
	public void Init(Frog.eTapType type_)
	{
		type = type_;
		
		InitTapLabel();
		
		PackedSprite spr = GetComponent<PackedSprite>();
		spr.PlayAnim(0);
		
	}
	
	void InitTapLabel()
	{

		if (actualTap != null)
		{
			Destroy(actualTap.gameObject);
			actualTap = null;
		}
		
		PackedSprite refernce = null;
		
		switch(type)
		{
		case Frog.eTapType.BAD: refernce = ps_bad; break;
		case Frog.eTapType.GOOD: refernce = ps_good; break;
		case Frog.eTapType.PERFECT: refernce = ps_perfect; break;
		case Frog.eTapType.ACE: refernce = ps_ace; break;
		}
		
		// A rating outside the four cases leaves no label, after any old one has been destroyed.
		if (refernce != null)
		{
			actualTap = Instantiate(refernce) as PackedSprite;
			actualTap.transform.parent = transform;
			// The copy sits 50 below this object and 30 along negative z, tilted by a random 0 to
			// 10 degrees.
			actualTap.transform.localPosition = new Vector3(0, -50, -30);
			actualTap.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0.0f, 10.0f)));
		}
	}
}
