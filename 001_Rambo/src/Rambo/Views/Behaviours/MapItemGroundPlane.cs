/*
 * Fades the item's ground plane by swapping its material to a shared transparent shader and
 * animating the material's _Transparent float every frame. HideGround must run before ShowGround,
 * because it saves the original shader and sets the curve factor that ShowGround reuses. Update
 * follows a quadratic curve until TransitionTime has passed, then holds 0 after hiding or restores
 * the original shader after showing.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
  public class MapItemGroundPlane : MonoBehaviour
  {
    [SerializeField] 
    private GameObject _upgradableMarker;
    
    [SerializeField] 
    private Renderer _planeRenderer;
    
    [SerializeField] 
    private float _transitionTime = 0.15f;

    public float TransitionTime
    {
      get { return _transitionTime; }
    }

    public void SetUpgradableMarkerVisible(bool visible)
    {
      _upgradableMarker.SetActive(visible);
    }
    
    enum TransitionState
    {
      None,
      Hiding,
      Showing
    };

    Shader _initialShader;
    static Shader _transparentShader;

    float _norm;
    float _startTime;
    TransitionState _transitionState;

    public void HideGround()
    {
      if (_planeRenderer == null)
        throw new System.Exception("Could not get ground plane renderer");
      
      _initialShader = _planeRenderer.material.shader;
      _planeRenderer.material.shader = GetTransparentShader();
      _planeRenderer.material.SetFloat("_Transparent", 0);
      // Scales t squared to the 0..1 range over the transition; with the default 0.15 s, _norm is
      // about 44.4.
      _norm = 1 / (_transitionTime * _transitionTime);
      _startTime = Time.time;
      _transitionState = TransitionState.Hiding;
    }

    public void ShowGround()
    {
      if (_initialShader == null)
        throw new System.Exception("Hide ground was not invoked");
      
      _startTime = Time.time;
      _transitionState = TransitionState.Showing;
    }

    /// <summary>
    /// Puts the original shader back at once; does nothing if HideGround never ran.
    /// </summary>
    public void CancelTransition()
    {
      if (_initialShader == null || _planeRenderer == null)
        return;
      
      _planeRenderer.material.shader = _initialShader;
    }

    void Update()
    {
      if (_transitionState == TransitionState.None)
        return;
      
      float t = Time.time - _startTime;
      if (t < _transitionTime)
      {
        var tt = t*t;
        // Hiding runs 1 - t²/T² and showing runs t²/T²; halfway through a 0.15 s transition these
        // give 0.75 and 0.25.
        var value = _transitionState == TransitionState.Hiding ? -_norm * tt + 1 : _norm * tt;
        _planeRenderer.material.SetFloat("_Transparent", value);
      }
      else
      {
        if (_transitionState == TransitionState.Hiding)
          _planeRenderer.material.SetFloat("_Transparent", 0);
        else
          _planeRenderer.material.shader = _initialShader;
        
        _transitionState = TransitionState.None;
      }
    }

    /// <summary>
    /// Looked up by name once and cached for all instances.
    /// </summary>
    static Shader GetTransparentShader()
    {
      return _transparentShader ?? (_transparentShader = Shader.Find("Mobile/Enviroment/BuildingDecal-Transparent"));
    }
  }
}
