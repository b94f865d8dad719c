/*
 * Fades an effect in and out by writing a 0..1 spawn progress to its material each frame.
 * BeginAnimation shows the renderer and ramps progress up over _fadeDuration. EndAnimation ramps
 * it down, and Update calls it after _emitDuration unless _infinite. When progress reaches 0,
 * Update hides the renderer and raises Done.
 */
using Elravan.EventSystems;
using Rambo.Battle.Visualization;
using UnityEngine;

public class MeshParticlesAnimator : EffectMeshAnimator
{
    private const string _particleSpawnProperty = "_ParticleSpawn";

    [SerializeField]
    private float _emitDuration = 1f;

    [SerializeField]
    private float _fadeDuration = 1f;

    [SerializeField]
    private bool _infinite;

    private bool _emitParticles;
    private float _spawnProgress;
    private float _startTime;
    private float _endTime;

    private Renderer _renderer;
    private Material _material;
    private bool _isParticleSpawnable;
    private bool _isRendererEnabled;

    private void Awake()
    {
        _renderer = renderer;
        _material = _renderer.material;

        _isParticleSpawnable = _material.HasProperty(_particleSpawnProperty);
    }

    public override void BeginAnimation()
    {
        if (!gameObject.activeInHierarchy)
            return;

        // Back-dates the start so the ramp resumes from the current progress: at 0.5 with a 1 s
        // fade, it reaches 1 after 0.5 s.
        _startTime = Time.time - (_spawnProgress*_fadeDuration);
        _emitParticles = true;
        _renderer.enabled = _isRendererEnabled = true;
    }

    public override void EndAnimation()
    {
        _emitParticles = false;
        // The -1 here cancels the +1 in GetProgress, so the downward ramp starts at the current
        // progress: at 0.5 with a 1 s fade it reaches 0 after 0.5 s.
        _endTime = Time.time + _spawnProgress * _fadeDuration - 1;
    }

    private float GetProgress()
    {
        if (_emitParticles)
            return Mathf.Lerp(0f, 1f,  (Time.time - _startTime) / _fadeDuration);

        return Mathf.Lerp(0f, 1f, (1 + _endTime - Time.time) / _fadeDuration);
    }

    private void Update()
    {
        if (!_infinite && _emitParticles && (Time.time - _startTime > _emitDuration))
        {
            EndAnimation();
        }

        _spawnProgress = GetProgress();

        if (_isRendererEnabled)
        {
            if (_isParticleSpawnable)
            {
                _material.SetFloat(_particleSpawnProperty, _spawnProgress);
            }

            if (!_emitParticles && _spawnProgress <= 0f)
            {
                _renderer.enabled = _isRendererEnabled = false;
                Done();
            }
        }
    }
}
