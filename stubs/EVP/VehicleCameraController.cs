// Stand-in for the vehicle-physics package EVP (not its code): a camera that follows its target
// from one of two places behind it, chosen with FncChangeCameraPos.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        /// <summary>Place 1 and place 2, behind and above the target.</summary>
        public Vector3[] cameraPositions = { new Vector3(0, 3, -8), new Vector3(0, 6, -14) };

        public int CurrentCameraPos = 1;

        public void FncChangeCameraPos(int position)
        {
            CurrentCameraPos = position;
        }

        void LateUpdate()
        {
            if (!target)
                return;
            transform.position = target.position + target.rotation * cameraPositions[CurrentCameraPos - 1];
            transform.LookAt(target.position);
        }
    }
}
