/*
 * List of Vector3 bone positions for one frame, starting empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimulatedFrame
{
	public List<Vector3> bonesCurrentPosition = new List<Vector3>();
}
