/*
 * Declares a callback that returns the path string for a given asset.
 */
using UnityEngine;

public delegate string GetAssetPathDelegate(Object asset);
