/*
 * Declares a component with no fields or methods, so it adds no behavior.
 */
using Game.GlobalComponent.Qwest;
using Game.UI;
using UnityEngine;

public class StartTaskWithPhone : MonoBehaviour
{
}
