/*
 * Copies the fog settings into global shader properties, which any shader using those property
 * names reads.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GroundFog : MonoBehaviour
{
    public Color m_FogColor;
    public float m_FogMin = 1;
    public float m_FogMax = 100;
    public float m_Fogheigth = 1;
    public float m_FogSmooth = 1;

    private void Start()
    {
        SetFog();
    }

    /// <summary>
    /// Runs once from Start; later changes to the fields reach shaders only when this is called
    /// again.
    /// </summary>
    public void SetFog()
    {
        Shader.SetGlobalColor("_FogColor", m_FogColor);
        Shader.SetGlobalFloat("_fogMin", m_FogMin);
        Shader.SetGlobalFloat("_fogMax", m_FogMax);
        Shader.SetGlobalFloat("_fogheigth", m_Fogheigth);
        Shader.SetGlobalFloat("_fogheigthSmooth", m_FogSmooth);
    }
}
