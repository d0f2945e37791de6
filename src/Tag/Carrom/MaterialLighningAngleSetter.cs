/*
 * Writes angleToSetLightningAt into the light-angle property of this text's font material every
 * frame, in edit mode as well as play mode, so slider changes show at once.
 */
using UnityEngine;
using TMPro;

namespace Tag.Carrom
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class MaterialLighningAngleSetter : MonoBehaviour
    {
        [Range(0, 6.28f)]
        public float angleToSetLightningAt;
        private Material currentMaterial;
        private TextMeshProUGUI tmComponent;

        private void OnEnable()
        {
            tmComponent = gameObject.GetComponent<TextMeshProUGUI>();
        }

        private void Update()
        {
            tmComponent.fontMaterial.SetFloat(ShaderUtilities.ID_LightAngle, angleToSetLightningAt);
        }
    }
}
