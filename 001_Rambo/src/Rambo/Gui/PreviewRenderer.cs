using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
	/// <summary>
	/// Shows a 3D model in a dialog: it loads the prefab by id, puts a copy in front of its own
	/// camera and has the camera draw into a texture shown over the image rect. A rotatable model
	/// turns slowly round its vertical axis.
	/// </summary>
	public class PreviewRenderer : MonoBehaviour
	{
		private const float _rotationSpeed = 30f;

		[SerializeField]
		private Camera _camera;
		[SerializeField]
		private Transform _modelRoot;

		private IResource<GameObject> _resource;
		private RectTransform _imageRect;
		private Vector3 _rotation;
		private bool _rotatable;
		private Action<bool> _showSpinner;
		private Action<GameObject> _onLoaded;
		private bool _destroyed;

		public bool IsLoaded { get; private set; }

		public GameObject PreviewGameObject { get; private set; }

		/// <summary>
		/// showSpinner(true) runs while the prefab loads and showSpinner(false) once it is shown;
		/// onLoaded then gets the model's copy.
		/// </summary>
		public void Init(string prefabId, RectTransform imageRect, Vector3 rotation, bool rotatable, Action<bool> showSpinner, Action<GameObject> onLoaded)
		{
			_imageRect = imageRect;
			_rotation = rotation;
			_rotatable = rotatable;
			_showSpinner = showSpinner;
			_onLoaded = onLoaded;

			if (_showSpinner != null)
			{
				_showSpinner(true);
			}

			_resource = ResourceStorage.Instance.Get<GameObject>(prefabId);
			_resource.GetAsset(OnLoaded);
		}

		private void OnLoaded(GameObject asset)
		{
			if (_destroyed)
			{
				return;
			}

			PreviewGameObject = asset.InstantiateInParent(_modelRoot != null ? _modelRoot : transform, false);
			PreviewGameObject.transform.localEulerAngles = _rotation;
			IsLoaded = true;

			Show(gameObject.activeSelf);

			if (_showSpinner != null)
			{
				_showSpinner(false);
			}
			if (_onLoaded != null)
			{
				_onLoaded(PreviewGameObject);
			}
		}

		/// <summary>
		/// Shows (or hides) the renderer; once the model is loaded the image rect shows what the
		/// camera draws.
		/// </summary>
		public void Show(bool show = true)
		{
			gameObject.SetActive(show);
			if (!show || !IsLoaded || _camera == null || _imageRect == null)
			{
				return;
			}

			var size = _imageRect.rect.size;
			if (_camera.targetTexture == null)
			{
				_camera.targetTexture = new RenderTexture(Mathf.Max(1, (int)size.x), Mathf.Max(1, (int)size.y), 16);
			}

			var image = _imageRect.GetComponent<RawImage>();
			if (image == null)
				image = _imageRect.gameObject.AddComponent<RawImage>();
			image.texture = _camera.targetTexture;
		}

		private void Update()
		{
			if (_rotatable && PreviewGameObject != null)
			{
				PreviewGameObject.transform.Rotate(0f, _rotationSpeed * Time.deltaTime, 0f);
			}
		}

		private void OnDestroy()
		{
			_destroyed = true;
			if (_resource != null)
			{
				_resource.Dispose();
				_resource = null;
			}
		}
	}
}
