/*
 * Whichever CameraManager awakes last becomes Instance. UnityCamera is assigned from outside.
 */
using UnityEngine;

namespace Game.Character
{
    public class CameraManager : MonoBehaviour
    {
        public static CameraManager Instance;

        public Camera UnityCamera;

        protected void Awake()
        {
            Instance = this;
        }
    }
}
