/*
 * Shows a localized tutorial speech bubble with a tail on the NPC's side and an optional unit
 * icon. The icon sprite is fetched asynchronously from ResourceStorage, and its handle is kept
 * until the bubble is destroyed so it can be disposed then. OnUnitView passes a click on the unit
 * area to the callback given at setup.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour
{
    [SerializeField]
    private GameObject _speechBubbleRightTail;

    [SerializeField]
    private GameObject _speechBubbleLeftTail;

    [SerializeField]
    private GameObject _speechBubbleUnit;

    [SerializeField]
    private Image _speechBubbleUnitImage;

    [SerializeField]
    private Text _speechBubbleText;

    private IResource<Sprite> _unitResource;
    private Action _onUnitView;

    public void InitSpeechBubbleContent(string text, Rambo.Gui.Controllers.TutorialNpc.NpcLocation position, string icon = null, Action onUnitView = null)
    {
        gameObject.SetActive(true);

        _speechBubbleText.text = Elravan.Locale.Locale.TryGet(text);

        // Any location other than Right gets the left tail.
        if (position == Rambo.Gui.Controllers.TutorialNpc.NpcLocation.Right)
        {
            _speechBubbleRightTail.SetActive(true);
        }
        else
        {
            _speechBubbleLeftTail.SetActive(true);
        }

        // Without an icon, the unit area, the sprite and the callback are left as they are.
        if (icon != null)
        {
            // Passing a null callback keeps the previously stored one.
            if (onUnitView != null)
            {
                _onUnitView = onUnitView;
            }

            _speechBubbleUnit.SetActive(true);
            _unitResource = ResourceStorage.Instance.Get<Sprite>(icon);
            // The sprite is applied, at its native size, only once the asset has loaded.
            _unitResource.GetAsset(sprite =>
            {
                _speechBubbleUnitImage.sprite = sprite;
                _speechBubbleUnitImage.SetNativeSize();
            });
        }
    }

    void OnDestroy()
    {
        // Releases the icon resource held since InitSpeechBubbleContent.
        if (_unitResource != null)
        {
            _unitResource.Dispose();
            _unitResource = null;
        }
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    public void OnUnitView()
    {
        _onUnitView();
    }

}
