using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>The boards shown behind the menus; resetting puts each back as it was placed.</summary>
    public class CarromsHolder : MonoBehaviour
    {
        public static CarromsHolder Instance;

        public Transform[] carroms;

        private Vector3[] startPositions;

        private void Awake()
        {
            Instance = this;
            startPositions = new Vector3[carroms.Length];
            for (int i = 0; i < carroms.Length; i++)
                startPositions[i] = carroms[i].localPosition;
        }

        public void ResetCarroms()
        {
            for (int i = 0; i < carroms.Length; i++)
                carroms[i].localPosition = startPositions[i];
        }
    }
}
