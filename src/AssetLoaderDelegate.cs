/*
 * Declares a callback that loads an asset from a path as a given type.
 */
using UnityEngine;

public delegate Object AssetLoaderDelegate(string path, System.Type type);
