/*
 * Paratrooper that starts its parachute animation on spawn and, once the landing clip's length has
 * passed, unparents the parachute so it no longer follows the unit.
 */
using System.Collections;
using Rambo.Battle.Visualization;
using UnityEngine;

namespace Rambo.Battle.View
{
  public class ParatrooperView : UnitView
  {
    [SerializeField]
    private Animation _landingAnimation;

    [SerializeField]
    private EffectMeshAnimator _parachuteAnimator;

    void Start()
    {
      StartCoroutine(OnLanded(_landingAnimation.clip.length));
      _parachuteAnimator.OnDone += OnParachuteAnimationDone;
      _parachuteAnimator.BeginAnimation();
    }

    IEnumerator OnLanded(float delay)
    {
      yield return new WaitForSeconds(delay);
      if(_parachuteAnimator != null && _parachuteAnimator.gameObject != null)
      {
        _parachuteAnimator.transform.SetParent(null);
      }
    }

    void OnParachuteAnimationDone()
    {
      // When the parachute animation finishes, it is unsubscribed and destroyed; the null
      // reference then makes OnLanded skip detaching.
      _parachuteAnimator.OnDone -= OnParachuteAnimationDone;
      Destroy(_parachuteAnimator.gameObject);
      _parachuteAnimator = null;
    }
  }
}
