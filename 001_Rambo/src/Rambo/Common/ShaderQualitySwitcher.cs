using UnityEngine;

namespace Rambo.Common
{
    /// <summary>
    /// Applies a shader quality as the engine's quality level, which the effects read back.
    /// </summary>
    public static class ShaderQualitySwitcher
    {
        public static void SetupShaderQuality(ShaderQuality quality)
        {
            QualitySettings.SetQualityLevel((int)quality);
        }
    }
}
