/*
 * Applies a shader, looked up by name on enable, as a full-screen post effect that also samples a
 * second camera's target texture. Each frame it syncs that camera's aspect, sets strength and day
 * colour, and blits; the material is built lazily and destroyed on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Rambo/PostprocessLights")]
public class PostprocessLights : MonoBehaviour
{
    public Color m_DayColor;

    public Camera m_FxCamera;

    public Shader shader;
    private Material m_Material;

    public RenderTexture m_RenderTex;

    public float strength = 0.5f;

    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
                // Bound only at creation, so a new FX target texture is picked up only after a
                // disable and re-enable rebuilds the material.
                m_Material.SetTexture("_FXTex", m_FxCamera.targetTexture);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    protected void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }

        if (!shader || !shader.isSupported)
            enabled = false;
    }

    protected void OnDisable()
    {
        if (m_Material)
        {
            DestroyImmediate(m_Material);
        }
    }

	void Awake () 
    {
	}
	
    void OnEnable()
    {
        shader = Shader.Find("Hidden/PostProcessLiths");
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        m_FxCamera.aspect = gameObject.camera.aspect;
        material.SetFloat("_Strength", strength);
        material.SetColor("_DayColor", m_DayColor);
        Graphics.Blit(source, destination, material);
    }    
}
