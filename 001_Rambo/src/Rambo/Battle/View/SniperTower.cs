/*
 * Sniper tower that carries a soldier on its rotating part and fires through it. In the idle state
 * Init loads a soldier prefab asynchronously, and CreateSoldier parents it to the rotation point,
 * ties it to the local-island camera's detail switches and sets its fire pose. Shots, extra
 * materials and death are forwarded to or cleaned up with that soldier. While there is no target,
 * the tower turns toward random points.
 */
using System;
using System.Collections;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Battle.View
{
  public class SniperTower : DefenseMapItem
  {
    [SerializeField] private PrefabName _solderPrefab;

    [SerializeField] private PrefabName _battleSolderPrefab;
    
    private AttackVisualizer _solderAttackVisualizer;

    private GameObject _soldier;

    private UnitView _solderView;

    private Vector3 _curLookToPosition;

    private bool _mustUpdateCurLookToPosition;

    private IResource<GameObject> _resource;
    
    public string BattleUnitPrefabId { get { return _battleSolderPrefab.Name; } }

    public override void Init(BattleEffectManager effectManager, HealthBar healthBar, rambo.battle.MapObjectDef def,
      int level, string stateId, bool battle = false)
    {
      base.Init(effectManager, healthBar, def, level, stateId, battle);
      // Only the idle state gets a soldier, and the battle flag picks the battle prefab over the
      // regular one; any other state removes an existing soldier.
      if(stateId == "idle")
      {
        _resource = ResourceStorage.Instance.Get<GameObject>(!battle ? _solderPrefab.Name : BattleUnitPrefabId);
        _resource.GetAsset(CreateSoldier);
      }
      else
      {
        DestroySoldier();
      }
    }

    /// <summary>
    /// Unsubscribes the soldier's animator from the camera event before destroying it, then clears
    /// all soldier references; it also works when no soldier exists.
    /// </summary>
    void DestroySoldier()
    {
      if (_solderView != null && _solderView.Animator != null && CameraManager.Instance != null)
      {
        var cam = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.LocalIsland);
        cam.SwithToLow -= _solderView.Animator.SwitchToLow;
      }

      if (_soldier != null)
      {
        Destroy(_soldier);
      }

      _soldier = null;
      _solderView = null;
      _solderAttackVisualizer = null;
    }

    private void CreateSoldier(GameObject prefab)
    {
      if (prefab == null)
      {
        throw new ArgumentNullException("prefab");
      }

      // Removes any earlier soldier so repeated loads leave only one.
      DestroySoldier();

      _soldier = Instantiate(prefab, _lookAtController.RotationPoint.transform.position, Quaternion.identity) as GameObject;

      // Clearing the resource here means OnDestroy disposes it only while a load is still pending.
      _resource = null;
      
      if(_soldier == null)
      {
        throw new Exception("Could not instantiate soldier from prefab");
      }

      _soldier.transform.parent = _lookAtController.RotationPoint.transform;

      _solderView = _soldier.GetComponent<UnitView>();
      _solderAttackVisualizer = _soldier.GetComponent<AttackVisualizer>();

      // A soldier without a UnitView stays in place but is not initialized and cannot shoot.
      if (_solderView == null)
      {
        return;
      }

      _solderView.Init(_effectManager, false);

      if (_solderView.Animator != null && CameraManager.Instance != null)
      {
        var cam = CameraManager.Instance.GetCamera(Rambo.Common.CameraType.LocalIsland);
        // Matches the camera's current detail level, then follows later switches.
        _solderView.Animator.SwitchToLow(!cam.IsHiLod);
        cam.SwithToLow += _solderView.Animator.SwitchToLow;
        _solderView.SwitchAnimation(AnimationType.FirePrepare);
      }
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      DestroySoldier();
      if(_resource != null)
      {
        _resource.Dispose();
      }
      _resource = null;
    }

    /// <summary>
    /// Aims from the soldier's effect position at the target collider and shoots at the surface
    /// point the ray hits.
    /// </summary>
    public override void MakeShot(GameObject target, BattleEffectDamageType type, int hitDelay)
    {
      if (_targetCollider != null && _solderAttackVisualizer != null)
      {
        var dir = (_targetCollider.bounds.center - _solderAttackVisualizer.EffectPos).normalized;
        var ray = new Ray(_solderAttackVisualizer.EffectPos, dir);
        RaycastHit hitInfo;
        if (_targetCollider.Raycast(ray, out hitInfo, Mathf.Infinity))
        {
          MakeShot(hitInfo.point, type, hitDelay);
        }
      }
      else
      {
        Debug.LogWarning("Can't find target collider on BeginAttack for object : " + gameObject.name);
      }
    }

    /// <summary>
    /// Shots go through the soldier's view; with no soldier nothing is fired.
    /// </summary>
    public override void MakeShot(Vector3 pos, BattleEffectDamageType type, int hitDelay)
    {
      if (_solderView != null)
      {
        _solderView.MakeShot(pos, type, hitDelay);
      }
    }

    protected override void ApplyEffect(ref GameObject target, GameObject effectPrefab, Material material, bool apply)
    {
      // The extra material also goes onto the soldier so it shares the freeze or burn look.
      if (_solderView != null)
      {
        _solderView.UseExtraMaterial(material, apply);
      }
      
      base.ApplyEffect(ref target, effectPrefab, material, apply);
    }

    public override void Dead()
    {
      base.Dead();
      DestroySoldier();
    }

    /// <summary>
    /// Continues only while IsRotationLocked is true. With no target it picks a look point and
    /// reschedules itself after a random delay between _minRotateDelay and _maxRotateDelay; a
    /// target ends the idle turning.
    /// </summary>
    protected override IEnumerator RotateGun(float delay)
    {
      yield return new WaitForSeconds(delay);
      if (!IsRotationLocked)
      {
        yield break;
      }

      if (_target == null)
      {
        if (_leftEdge.HasValue && _rightEdge.HasValue)
        {
          // Random point on the segment between the deploy edges: right (0,0,0) and left (10,0,0)
          // give x from 0 to 10.
          var line = _leftEdge.Value - _rightEdge.Value;
          _curLookToPosition = _rightEdge.Value + line.normalized * UnityEngine.Random.Range(0, line.magnitude);
        }
        else
        {
          // Use default vectors to setup gun position
          _curLookToPosition = new Vector3(UnityEngine.Random.Range(-25f, 25f), 0, UnityEngine.Random.Range(-25f, 25f));
        }
        _mustUpdateCurLookToPosition = true;
        StartCoroutine(RotateGun(UnityEngine.Random.Range(_minRotateDelay, _maxRotateDelay)));
      }
      else
      {
        _mustUpdateCurLookToPosition = false;
      }
    }

    public override void Update()
    {
      base.Update();

      // Turns toward the idle look point each frame, but only while there is no target.
      if (_target == null && _lookAtController != null && _mustUpdateCurLookToPosition)
      {
        _lookAtController.LookAt(_curLookToPosition);
      }
    }
  }
}
