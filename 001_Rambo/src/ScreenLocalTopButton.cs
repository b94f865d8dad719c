/*
 * Shows a one-based ranking place with one of three indicators, up, down or unchanged, chosen by
 * the sign of the change; each SetPosition first hides all three, so only one ends up active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLocalTopButton : MonoBehaviour {

	[SerializeField]
	private GameObject _positionSameObject;
	[SerializeField]
	private Text _positionSameText;
	[SerializeField]
	private GameObject _positionUpObject;
	[SerializeField]
	private Text _positionUpText;
	[SerializeField]
	private GameObject _positionDownObject;
	[SerializeField]
	private Text _positionDownText;

	/// <summary>
	/// -1 means no place has been set, and ClearPositionChange does nothing until SetPosition has
	/// run.
	/// </summary>
	private int _position = -1;

	public int Position {
		get {
			return _position;
		}
	}

	public void SetNoPosition()
	{
		_positionSameObject.SetActive(false);
		_positionUpObject.SetActive(false);
		_positionDownObject.SetActive(false);
	}

	public void ClearPositionChange()
	{
		if (_position == -1) return;
		SetPosition(_position, 0);
	}

	public void SetPosition(int pos, int change)
	{
		SetNoPosition();
		_position = pos;
		// Stored positions are zero-based, so 0 displays as 1.
		var posa = (pos+1).ToString();
		// A negative change shows the down indicator and a positive one the up indicator.
		if(change < 0)
		{
			_positionDownObject.SetActive(true);
			_positionDownText.text = posa;
		}
		else if(change > 0)
		{
			_positionUpObject.SetActive(true);
			_positionUpText.text = posa;
		}
		else
		{
			_positionSameObject.SetActive(true);
			_positionSameText.text = posa;
		}
	}
}
