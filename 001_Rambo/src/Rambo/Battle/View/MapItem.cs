/*
 * Base view for an object placed on the battle map. Awake caches its view, audio and render
 * helpers, and Init gives it its definition, level, effect manager and health bar. Freeze and burn
 * effects spawn a child from a prefab and add an extra material through the render helper.
 * Freezing also pauses child animations, and unfreezing fades out in a coroutine before resuming
 * them. Subclasses override the targeting and shot hooks, which do nothing here.
 */
using System.Collections;
using System.Collections.Generic;
using Elravan.Audio;
using Rambo.Common;
using Rambo.Common.Tasks;
using Rambo.Fx;
using UnityEngine;
using Assets.Scripts.Rambo.Fx;

namespace Rambo.Battle.View
{
  public class MapItem : MonoBehaviour
  {
    public ViewData ViewData { get; private set; }
    protected AudioData AudioData { get; private set; }
    protected MaterialCopyCollection _materials = new MaterialCopyCollection();
    private RenderHelper _renderHelper;
    public rambo.battle.MapObjectDef Definition { get; private set; }

    public int Level { get; private set; }

    public int ObjectId { get; set; }

    protected GameObject _freeze;
    private ParticleSystem[] _freezeParticles = new ParticleSystem[0];
    private Coroutine _unfreezeCoroutine = null;

    private GameObject _burn;

    protected BattleEffectManager _effectManager;

    private HealthBar _healthBar;

    protected float _curHealth;

    Dictionary<Animation, bool> _animations;

    /// <summary>
    /// A RenderHelper is always ensured and is added when absent; ViewData and AudioData stay null
    /// if the object lacks them.
    /// </summary>
    void Awake()
    {
      var viewData = gameObject.GetComponent<ViewData>();
      if(viewData != null)
      {
        ViewData = viewData;
      }

      var audioData = gameObject.GetComponent<AudioData>();
      if(audioData != null)
      {
        AudioData = audioData;
      }

      var renderHelper = gameObject.GetComponent<RenderHelper>();
      if(renderHelper != null)
      {
        _renderHelper = renderHelper;
      }
      else
      {
        _renderHelper = gameObject.AddComponent<RenderHelper>();
      }
    }

    public void Init(rambo.battle.MapObjectDef def, int level)
    {
      Level = level;
      Definition = def;
    }

    /// <summary>
    /// Without a health bar it stops after storing the definition and managers, leaving _curHealth
    /// unchanged. With one, health starts full at 1 and the bar stays hidden until Health first
    /// drops below 1.
    /// </summary>
    public virtual void Init(BattleEffectManager effectManager, HealthBar healthBar, rambo.battle.MapObjectDef def, int level, string stateId, bool battle = false)
    {
      Init(def, level);

      _effectManager = effectManager;
      _healthBar = healthBar;
      if(_healthBar == null) { return; }

      _healthBar.SetColor(new Color(0.39453125f, 0.453125f, 0.90234375f));
      _curHealth = 1;
      _healthBar.Init();
      _healthBar.gameObject.SetActive(false);
    }

    public virtual void SetDeployEdges(Vector3 leftEdge, Vector3 rightEdge) { }

    public virtual void SetTarget(Transform target)  {}

    public virtual void BeginAttack() {}

    public virtual void MakeShot(GameObject target, BattleEffectDamageType type, int hitDelay){}
    public virtual void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay) {}

    public virtual void Freeze(GameObject effectPrefab, Material extraMaterial, bool freezed)
    {
      if (freezed)
      {
        var mat = _materials.Get(extraMaterial);
        // Freezing again while an unfreeze fade is running cancels the fade and restores the full
        // particle spawn value before reapplying.
        if (_unfreezeCoroutine != null)
        {
          StopCoroutine(_unfreezeCoroutine);
          _unfreezeCoroutine = null;
          mat.SetFloat("_ParticleSpawn", 1);
          foreach (var p in _freezeParticles)
          {
            p.enableEmission = true;
          }
        }
        ApplyEffect(ref _freeze, effectPrefab, mat, true);
      }
      else
      {
        _unfreezeCoroutine = StartCoroutine(Unfreeze(effectPrefab, extraMaterial));
      }

      // On freeze each child animation's playing state is recorded and the animation is stopped;
      // on unfreeze only those that were playing then are resumed.
      var anims = GetComponentsInChildren<Animation>();
      if (freezed)
      {
        _animations = new Dictionary<Animation, bool>();
      }
      foreach (var anim in anims)
      {
        if (freezed)
        {
          _animations.Add(anim, anim.isPlaying);
          anim.Stop();
        }
        else if (_animations.ContainsKey(anim) && _animations[anim])
        {
          anim.Play();
        }
      }
    }

    /// <summary>
    /// Fades the frozen material's _ParticleSpawn from 1 to 0 over one second (0.25 s in it is
    /// 0.75), then drops the material copy, removes the extra material and destroys the freeze
    /// object.
    /// </summary>
    IEnumerator Unfreeze(GameObject effectPrefab, Material baseMaterial)
    {
      var startTime = Time.time;
      var mat = _materials.Get(baseMaterial);
      foreach (var p in _freezeParticles)
      {
        p.enableEmission = false;
      }
      while (Time.time < startTime + 1f)
      {
        mat.SetFloat("_ParticleSpawn", Mathf.Lerp(1, 0, Time.time - startTime));
        yield return null;
      }
      _materials.Remove(baseMaterial);
      ApplyEffect(ref _freeze, effectPrefab, mat, false);
      if (_freeze != null)
      {
        Destroy(_freeze);
      }
      _freezeParticles = new ParticleSystem[0];
      _freeze = null;
      _unfreezeCoroutine = null;
    }

    /// <summary>
    /// The spawned burn object is expected to carry a BattleEffectMesh, which is started or stopped
    /// to match the flag.
    /// </summary>
    public virtual void Burn(GameObject effectPrefab, Material extraMaterial, bool burn)
    {
      ApplyEffect(ref _burn, effectPrefab, extraMaterial, burn);
      if (_burn != null)
      {
        var meshEffect = _burn.GetComponent<BattleEffectMesh>();
        if (burn)
        {
          meshEffect.Init(null, null);
          meshEffect.StartEffect();
        }
        else
        {
          meshEffect.StopEffect();
        }
      }
    }

    /// <summary>
    /// Creates the effect child only when applying and none exists yet, so repeated applies reuse
    /// one instance; removing leaves the child for the caller to handle.
    /// </summary>
    protected virtual void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material material, bool apply)
    {
      if(apply && target == null)
      {
        target = effectPrefab.InstantiateInParent(transform, false);
      }

      if (_renderHelper != null)
      {
        _renderHelper.UseExtraMaterial(material, apply);
      }
    }

    public virtual float Health
    {
      set
      {
        if(_healthBar == null) { return; }

        // Values of 1 or more are ignored, so health shows only once damaged: setting 0.6 from
        // full activates the bar and sets 0.6, and a later 0.4 just updates it.
        if(value >= 1) { return; }

        if(_curHealth >= 1)
        {
          _healthBar.gameObject.SetActive(true);
        }
        _curHealth = value;
        _healthBar.SetCurrentValue(_curHealth);
      }
      get
      {
        return _curHealth;
      }
    }


    public virtual void Dead()
    {
      AudioData.Play(AudioLibrary.BattleObjectDestroyed);

      Destroy(gameObject);
    }

    protected virtual void OnDestroy()
    {
      // Stops any pending unfreeze fade and clears its handle.
      if (_unfreezeCoroutine != null)
      {
        StopCoroutine(_unfreezeCoroutine);
      }
      _unfreezeCoroutine = null;
    }

    /// <summary>
    /// Passes two blue tones to the render helper for a color animation; Unhilight restores the
    /// default material.
    /// </summary>
    public void Hilight()
    {
      if(_renderHelper != null)
      {
        _renderHelper.AnimateColors(new Color(0f, 0f, 0.3f, 1f), new Color(0.3f, 0.3f, 1f, 1f), 0.7f, true);
      }
      else
      {
        Debug.LogError("no _renderHelper for map item: " + this.gameObject.name);
      }
    }

    public void Unhilight()
    {
      if(_renderHelper != null)
      {
        _renderHelper.SetDefaultMaterial();
      }
      else
      {
        Debug.LogError("no _renderHelper for map item: " + this.gameObject.name);
      }
    }

  }
}
