/*
 * Downloads an image from a URL and puts it on a UI Image as a sprite. Create spawns a dedicated
 * GameObject carrying this component and stores the target image, URL and texture size, and the
 * caller then starts the download with Load. Each outcome (empty URL, completed download, load
 * error) ends in Dispose, which unsubscribes from the loader and destroys the GameObject.
 * OnDestroy then drops the references.
 */
using System;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo
{
    public class SpriteLoader : MonoBehaviour, IDisposable
    {
        private const int _defaultWidth = 64;
        private const int _defaultHeight = 64;

        private Image _image;
        private string _url;
        private RawLoader _imageLoader;

        /// <summary>
        /// 64×64 is the size used by the two-argument Create overload.
        /// </summary>
        private int _width = _defaultWidth;
        private int _height = _defaultHeight;

        /// <summary>
        /// Instances come from AddComponent inside Create, not from this constructor.
        /// </summary>
        private SpriteLoader()
        {
        }

        public static SpriteLoader Create(Image image, string url)
        {
            return Create(image, url, _defaultWidth, _defaultHeight);

        }

        public static SpriteLoader Create(Image image, string url, int width, int height)
        {
            var go = new GameObject("SpriteLoader");
            var behaviour = go.AddComponent<SpriteLoader>();
            behaviour.Setup(image, url, width, height);
            return behaviour;
        }
        
        protected void Setup(Image image, string url, int width, int height)
        {
            _image = image;
            _url = url;
            _width = width;
            _height = height;
        }

        public void Load()
        {
            if (string.IsNullOrEmpty(_url))
            {
                Debug.Log("SpriteLoader url is null");
                Dispose();
                return;
            }
            var imageRequest = WebRequestFactory.Instance.CreateWebRequest(_url, RequestType.Get);
            _imageLoader = new RawLoader("SpriteLoader");
            _imageLoader.Complete += OnImageLoadDone;
            _imageLoader.Error += OnImageLoadError;
            _imageLoader.Load(imageRequest);
        }

        private void OnImageLoadDone(RequestLoader loader)
        {
            Debug.Log("SpriteLoader image loaded");
            // LoadImage resizes the texture to the decoded image's own dimensions, so the stored
            // width and height only give the starting size.
            var tex = new Texture2D(_width, _height);
            tex.LoadImage(loader.Bytes);
            _image.gameObject.SetActive(true);
            // The sprite rectangle reads the texture size after decoding, so it covers the whole
            // image, with its pivot at the centre.
            _image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            Dispose();
        }

        private void OnImageLoadError(RequestLoader loader)
        {
            Debug.Log("SpriteLoader loading error");
            Dispose();
        }

        private void Unsubscribe()
        {
            // The loader is null when Load was never called or returned early on an empty URL.
            if (_imageLoader == null)
            {
                return;
            }
            _imageLoader.Complete -= OnImageLoadDone;
            _imageLoader.Error -= OnImageLoadError;
        }

        public void Dispose()
        {
            Unsubscribe();
            // Destroy triggers OnDestroy, which calls Unsubscribe again; removing handlers that
            // are already gone has no effect.
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            Unsubscribe();
            _imageLoader = null;
            _image = null;
        }
    }
}
