/*
 * Tags an icon prefab with the upgrade type it stands for.
 */
using UnityEngine;

public class UpgradeIcon : MonoBehaviour
{
    public Upgrade.Type type;
}
