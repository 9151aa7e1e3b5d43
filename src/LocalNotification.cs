/*
 * Empty MonoBehaviour component that declares no fields or methods.
 */
using Prime31;
using UnityEngine;

public class LocalNotification : MonoBehaviour
{
}
