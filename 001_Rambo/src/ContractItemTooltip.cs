/*
 * Shows a small panel attached to one ContractItem. Show records the item as Owner, picks the
 * replace layout for a ready contract or the ticking layout otherwise, and places the panel under
 * the item. Each physics step refreshes the remaining-time text, and the replace button forwards
 * to the owner and then unchecks the owner's toggle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.gameData;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;

public class ContractItemTooltip : MonoBehaviour
{
	[SerializeField] GameObject TickingLayout;
	[SerializeField] GameObject ReplaceLayout;
	[SerializeField] Text _timeLeftText;

    public ContractItem Owner
    {
        get; private set;
    }

    public void Show(ContractItem elem)
    {
        Owner = elem;
        gameObject.SetActive(true);

		ReplaceLayout.SetActive(elem.Contract.State == ContractModel.CONTRACT_READY);
		TickingLayout.SetActive(elem.Contract.State != ContractModel.CONTRACT_READY);
        UpdatePosition();
    }

    public void UpdatePosition()
    {
        // The point (0, -15) is in the owner's local space, so the offset scales and rotates with
        // the owner.
        if (Owner != null)
            transform.position = Owner.transform.TransformPoint(new Vector3(0, -15));
    }

    public void OnReplaceClicked()
    {
        Owner.OnReplaceClicked();
        Owner.GetComponent<Toggle>().isOn = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void UpdateTime()
    {
        if (Owner.Contract.State == ContractModel.CONTRACT_EMPTY)
        {
            _timeLeftText.text = Converter.MsToFormatedString((long)Owner.Contract.RemaningTime, false, false);
        }
    }

    private void FixedUpdate()
    {
        UpdateTime(); 
    }
}
