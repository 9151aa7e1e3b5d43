/*
 * Scene component holding loaded definitions; SpriteData.spriteDatas finds it on the LoadedData
 * object and reads its spriteDatas field.
 */
using System.Collections.Generic;
using UnityEngine;

public class XMLHolder : MonoBehaviour
{
    public SkeletonData skeletonData;
    public ListedDictionary4 spriteDatas = new ListedDictionary4(); //RuuunSprite.cs
    public ListedDictionary9 atlases = new ListedDictionary9();
    public ListedDictionary7 dataStates = new ListedDictionary7();
    public List<FroggyObjectTriad> triads = new List<FroggyObjectTriad>();
}
