using Game.Data;
using Game.GlobalComponent.Qwest;
using Game.Manager;
using Game.UI;
using UnityEngine;
using UnityEngine.EventSystems;

public class StartTaskWithPhone : MonoBehaviour
{
}
