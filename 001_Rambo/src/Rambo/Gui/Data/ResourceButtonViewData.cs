/*
 * Inspector-filled view settings for a resource button, exposing the serialized resource key,
 * sprite and colour read-only.
 */
using UnityEngine;

namespace Rambo.Gui.Data 
{
	[System.Serializable]
	public class ResourceButtonViewData
	{
		public string Resource { get { return _resource; } }
		public Sprite Sprite { get { return _sprite; } }
		public Color Color { get { return _color; } }
	
		[SerializeField] private string _resource;
		[SerializeField] private Sprite _sprite;
		[SerializeField] private Color _color;
	}	
}
