using UnityEngine;

namespace Tag.Carrom
{
    /// <summary>Sits on a piece; goVisual3D is the piece's 3D look, whose material SpriteSetter sets.</summary>
    public class FreezeRotationActivator : MonoBehaviour
    {
        public GameObject goVisual3D;
    }
}
