/*
 * Forces a full garbage collection every frameFreq frames, e.g. frames 30, 60, 90.
 */
using System;
using UnityEngine;

class GarbageCollectManager : MonoBehaviour {
	public int frameFreq = 30;

	void Update() {
		if (Time.frameCount % frameFreq == 0) {
			GC.Collect();
		}
	}
}
