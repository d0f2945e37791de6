// Stand-in for TextMeshPro's ShaderUtilities: the shader property ids the scripts pass to a material.
namespace TMPro
{
    public static class ShaderUtilities
    {
        public static int ID_LightAngle = 1;
    }
}
