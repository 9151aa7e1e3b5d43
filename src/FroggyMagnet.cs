/*
 * While the Froggy's magnet is on, each object not yet pulled checks its squared 2D distance to
 * the Froggy. Within 100000, about 316 units, it is flagged and counted once as a collected star.
 */
using UnityEngine;

public class FroggyMagnet : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if (Gamelogic.Instance.Froggy == null || !Gamelogic.Instance.Froggy.isMagnetInUse() || GetComponent<IngameMovingObject>().isInMagnet)
			return;
		
		Vector3 pos = transform.position;
		float distSqr = Mathf.Pow((pos.x - Gamelogic.Instance.Froggy.GetPosX()), 2) + Mathf.Pow((pos.y - Gamelogic.Instance.Froggy.GetPosY()), 2);
		if (distSqr <= 100000) {
			GetComponent<IngameMovingObject>().isInMagnet = true;
			Gamelogic.GameMode.OnStarCollected();
		}
	}
}
