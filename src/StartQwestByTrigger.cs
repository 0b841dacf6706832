/*
 * Declares a component with no fields or methods, so it adds no behavior.
 */
using UnityEngine;
using Game.GlobalComponent.Qwest;

public class StartQwestByTrigger : MonoBehaviour
{
}
