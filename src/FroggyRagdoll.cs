/*
 * Ragdoll that shows random face animations and takes explosion pushes.
 */
using UnityEngine;

public class FroggyRagdoll : MonoBehaviour
{
    public PackedSprite head;
    public PackedSprite eyes;

	Rigidbody[] bodies;

	public void Start()
	{
		bodies = GetComponentsInChildren<Rigidbody>();
	}

	/// <summary>
	/// Random.Range on ints excludes its upper bound, so happy faces use eyes 0–2 and head 0–3, and
	/// sad faces use eyes 3–7 and head 4–6.
	/// </summary>
	public void RandomFace(bool happy)
	{
		if(happy)
		{
			eyes.PlayAnim(Random.Range(0, 3));
			head.PlayAnim(Random.Range(0, 4));
		} else
		{
			eyes.PlayAnim(Random.Range(3, 8));
			head.PlayAnim(Random.Range(4, 7));
		}
	}
	
	/// <summary>
	/// Force is capped at 500000 and applied to this body as an impulse. Each Rigidbody gathered at
	/// Start gets one fifth of it.
	/// </summary>
	public void AddForce(float force, Vector3 pos, float radius, float upwardsModifier)
	{
		if(force > 500000)
			force = 500000;
		rigidbody.AddExplosionForce(force, pos, radius, upwardsModifier, ForceMode.Impulse);
		if(bodies != null)
		{
			foreach(Rigidbody body in bodies)
			{
				body.AddExplosionForce(force / 5.0f, pos, radius, upwardsModifier);
			}
		}
	}

}
