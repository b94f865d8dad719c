/*
 * Draws a clan logo as a back image with a front image over it. The ClanDef overload resolves the
 * logo's four indices to sprite names and hex colors. It logs any index outside its array and
 * falls back to no sprite or to white. It then creates a hidden sprite container that supplies the
 * sprites by name. Each sprite that is found goes on its image together with a tinted copy of that
 * image's material.
 */
using Rambo.Clans;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanLogoRenderer : MonoBehaviour
    {
        #region Inspector

        [SerializeField] private SpritesContainer _spritesMapPrefab;

        [SerializeField] private Image _back;

        [SerializeField] private Image _front;

        [SerializeField] private Material _backMaterial;

        [SerializeField] private Material _frontMaterial;

        #endregion Inspector

        private SpritesContainer _spritesMap;

        private bool _setNativeSize = true;

        public void Init(int logo, SharedLogic.ISharedLogic logic, bool setNativeSize = true)
        {
            // The flag is stored in a field, so it also applies to later calls of the ClanDef
            // overload, which never resets it.
            _setNativeSize = setNativeSize;
            Init(new ClanLogo(logo), logic.Defs.clan);
        }

        public void Init(ClanLogo origLogo, ClanDef clanDef)
        {
            var logo = origLogo;

            string backSprite = null;
            // An out-of-range back index leaves backSprite null, and the sprite lookup then
            // decides whether the image changes.
            if (logo.BackIndex < clanDef.backs.Length)
                backSprite = clanDef.backs[logo.BackIndex];
            else
                Debug.LogError(string.Format("Back index {0} is beyond the backs.length for clan", logo.BackIndex));
            var backColor = Color.white;
            if (logo.BackColorIndex < clanDef.backColors.Length)
                backColor = clanDef.backColors[logo.BackColorIndex].HexToColor();
            else
                Debug.LogError(string.Format("BackColor index {0} is beyond the backColors.length for clan", logo.BackColorIndex));

            string frontSprite = null;
            if (logo.FrontIndex < clanDef.fronts.Length)
                frontSprite = clanDef.fronts[logo.FrontIndex];
            else
                Debug.LogError(string.Format("Front index {0} is beyond the fronts.length for clan", logo.FrontIndex));
            var frontColor = Color.white;
            if (logo.FrontColorIndex < clanDef.frontColors.Length)
                frontColor = clanDef.frontColors[logo.FrontColorIndex].HexToColor();
            else
                Debug.LogError(string.Format("FrontColor index {0} is beyond the frontColors.length for clan", logo.FrontColorIndex));

            // requared because sprites Awake happens later then we need
            _spritesMap = _spritesMapPrefab.gameObject.InstantiateInParent<SpritesContainer>(transform, false);
            // Kept inactive so it never shows; only its GetSprite lookup is used.
            _spritesMap.gameObject.SetActive(false);

            Init(frontSprite, backSprite, frontColor, backColor);
        }

        private void Init(string frontSprite, string backSprite, Color frontColor, Color backColor)
        {
            SetSprite(ref _back, backSprite, _backMaterial, backColor);
            SetSprite(ref _front, frontSprite, _frontMaterial, frontColor);
        }

        public void Dispose()
        {
            // Hides both images and drops their material copies, so nothing shows until Init runs
            // again.
            _front.enabled = false;
            _back.enabled = false;
            _back.material = null;
            _front.material = null;
        }

        private void SetSprite(ref Image image, string spriteName, Material mat, Color color)
        {
            var sprite = _spritesMap.GetSprite(spriteName);
            // When no sprite is found, the image keeps its previous sprite, material and color.
            if (sprite != null)
            {
                image.sprite = sprite;
                if (_setNativeSize)
                    image.SetNativeSize();

                // Tinting a copy keeps the color off the shared material asset and off every other
                // image that uses it; the COPY suffix marks the instance.
                var copy = Instantiate(mat) as Material;
                copy.name += "-COPY";
                image.material = copy;
                if (copy.HasProperty("_Color"))
                    copy.SetColor("_Color", color);
                else
                    Debug.LogError("No property _Color in material of " + image + ". Change material or shader.");
            }
        }
    }
}
