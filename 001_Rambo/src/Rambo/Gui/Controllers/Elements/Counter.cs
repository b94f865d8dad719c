/*
 * Shows a numeric counter whose graphics appear only when the value reaches _minValue and the
 * global HideAllCounters flag is off. Each counter polls that flag in Update and reapplies its
 * stored value when it changes, as OnEnable does.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class Counter : MonoBehaviour
	{
		public static bool HideAllCounters;
		
		[SerializeField] protected int _minValue;
		[SerializeField] protected Text _couterText;

		protected int _value;
		protected bool _isHidden;

		public virtual void SetValue(int value)
		{
			_value = value;
			gameObject.SetActive(true);
			
			var graphics = gameObject.GetComponentsInChildren<Graphic>();

			foreach (var graphic in graphics)
			{
				graphic.enabled = !_isHidden && (value >= _minValue);
			}

			_couterText.text = value.ToString();
		}

		void Update()
		{
			if (HideAllCounters != _isHidden)
			{
				_isHidden = HideAllCounters;
				SetValue(_value);	
			}
		}

		void OnEnable()
		{
			SetValue(_value);
		}
	}
}
