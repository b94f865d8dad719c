/*
 * Keeps a fog texture with one pixel per cell, where each pixel's colour encodes the cell's state,
 * and hands it to the fog material as _FogOfWar. Init builds a width by height texture filled with
 * the Locked colour. SetCellState records the state and queues a colour change. Apply flushes the
 * queued changes, fading them in a coroutine while the object is active or writing them at once
 * otherwise. Cell coordinates are centred, so cell (0,0) sits at the texture's middle pixel.
 * GetCellState reads the recorded state, not the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.GlobalMap
{
    public class FogOfWar : MonoBehaviour
    {
        [SerializeField] private Texture2D _fogTexture;
        [SerializeField] private MeshRenderer _fogRenderer;

        private bool _initialized;
        private bool _isChanged;

        private GlobalMapModel _mapModel;

        private IEnumerator _translateColorsCoroutine;

        /// <summary>
        /// Each state has a distinct colour, and the texture stores these colours rather than state
        /// values.
        /// </summary>
        private readonly Dictionary<CellState, Color32> _fogColors = new Dictionary<CellState, Color32>
        {
            {CellState.Unavailable, Color.green},
            {CellState.Locked, Color.black},
            {CellState.Open, Color.red},
            {CellState.Selected, Color.cyan}
        };
		
        /// <summary>
        /// The fade lasts this many seconds, and the texture is updated every
        /// _colorTranslationUpdatePeriod seconds during it.
        /// </summary>
        [SerializeField] private float _colorTranslationTime = 1;
        [SerializeField] private float _colorTranslationUpdatePeriod = 0.05f;

        /// <summary>
        /// States are keyed by the cell id from the map model and answer GetCellState.
        /// </summary>
        private Dictionary<string, CellState> _cellStates = new Dictionary<string, CellState>();
        /// <summary>
        /// Colour changes that are queued but not yet fully applied.
        /// </summary>
        private List<CellColorData> _cellColorDatas = new List<CellColorData>();

        public void InitializeFog()
        {
            // Start may run before Init, and with no texture assigned nothing is bound.
            if (_fogTexture != null)
            {
                _fogRenderer.sharedMaterial.SetTexture("_FogOfWar", _fogTexture);
            }
        }

        private void Start()
        {
            InitializeFog();
        }

        public void Init(GlobalMapModel mapModel, int width, int height)
        {
            _mapModel = mapModel;

            _fogTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            _fogTexture.filterMode = FilterMode.Bilinear;
            _fogTexture.wrapMode = TextureWrapMode.Clamp;

            Color32[] fillPixels = new Color32[width * height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // Every entry gets the same colour, so the x*height+y ordering has no visible
                    // effect on the fill.
                    fillPixels[x * height + y] = _fogColors[CellState.Locked];
                }
            }
			
            _fogTexture.SetPixels32(fillPixels);
            _fogTexture.Apply();

            _initialized = true;
        }

        public void SetCellState(int x, int y, CellState state)
        {
            if (_initialized && _fogTexture != null)
            {
                // Integer halving centres the grid. For example, a 16x16 texture maps cell (0,0)
                // to pixel (8,8) and cell (-8,-8) to pixel (0,0).
                int pX = x + _fogTexture.width / 2;
                int pY = y + _fogTexture.height / 2;
                Color curColor = _fogTexture.GetPixel(pX, pY);
                Color newColor = _fogColors[state];
                
                string cellId = _mapModel.GetCellId(x, y);
                // The state is recorded even when the colour turns out to be unchanged below.
                if (_cellStates.ContainsKey(cellId))
                {
                    _cellStates[cellId] = state;
                }
                else
                {
                    _cellStates.Add(cellId, state);
                }
				
                if (curColor == newColor)
                {
                    return;
                }

                // Calling again for the same pixel before Apply queues a second entry, again
                // starting from the texture's current colour.
                _cellColorDatas.Add(new CellColorData()
                {
                    x = pX,
                    y = pY,
                    fromColor = curColor,
                    toColor = newColor
                });
				
                _isChanged = true;
            }
        }

        public CellState GetCellState(int x, int y)
        {
            if (_initialized && _fogTexture != null)
            {
                string cellId = _mapModel.GetCellId(x, y);
                if (_cellStates.ContainsKey(cellId))
                {
                    return _cellStates[cellId];
                }
            }
            // An unknown cell, or any call before Init, reports Unavailable.
            return CellState.Unavailable;
        }

        public void Apply()
        {
            if (_fogTexture != null && _isChanged)
            {
                // A coroutine cannot be started on an inactive GameObject, so hidden fog is
                // written directly.
                if (gameObject.activeInHierarchy)
                {
                    StartTranslateColors();
                }
                else
                {
                    ApplyInstantly();
                }
            }
        }

        void StartTranslateColors()
        {
            // A running fade is stopped first. Its entries stay queued because they are removed
            // only when a fade finishes.
            StopTranslateColors();
            _translateColorsCoroutine = TranslateColorsCoroutine();
            StartCoroutine(_translateColorsCoroutine);
        }

        void StopTranslateColors()
        {
            if (_translateColorsCoroutine != null)
            {
                StopCoroutine(_translateColorsCoroutine);
                _translateColorsCoroutine = null;
            }
        }

        IEnumerator TranslateColorsCoroutine()
        {
            // The fade works on a snapshot, so changes queued mid-fade stay in the list for a
            // later Apply, and only the snapshot's entries are removed at the end.
            List<CellColorData> cellColorDatas = new List<CellColorData>(_cellColorDatas);
            float timePass = 0;
            float percent = 0;
            // With the defaults of 1 s and 0.05 s, this gives about 21 passes 0.05 s apart.
            // Color.Lerp clamps t to 1, so the final pass writes the target colour.
            while (percent <= 1)
            {
                percent = timePass / _colorTranslationTime;
                for (int i = 0; i < cellColorDatas.Count; i++)
                {
                    float cellPercent = percent;
                    var cellColorData = cellColorDatas[i];
                    if (cellColorData.percent > cellPercent)
                    {
                        cellPercent += cellColorData.percent;
                        cellPercent = Mathf.Max(cellPercent, 1);
                    }
                    Color color = Color.Lerp(cellColorData.fromColor, cellColorData.toColor, cellPercent);
                    _fogTexture.SetPixel(cellColorData.x, cellColorData.y, color);
                    cellColorDatas[i].percent = cellPercent;
                }
				
                _fogTexture.Apply();
                // The texture is rebound to the material after every step.
                InitializeFog();
                yield return new WaitForSeconds(_colorTranslationUpdatePeriod);
                timePass += _colorTranslationUpdatePeriod;
            }

            for (int i = 0; i < cellColorDatas.Count; i++)
            {
                _cellColorDatas.Remove(cellColorDatas[i]);
            }

            _isChanged = false;
            _translateColorsCoroutine = null;
        }

        void ApplyInstantly()
        {
            // Each pixel is written directly with its target colour, and no fade takes place.
            for (int i = 0; i < _cellColorDatas.Count; i++)
            {
                var cellColorData = _cellColorDatas[i];
                _fogTexture.SetPixel(cellColorData.x, cellColorData.y, cellColorData.toColor);	
            }
			
            _fogTexture.Apply();
            InitializeFog();
            _isChanged = false;
            _cellColorDatas.Clear();
        }

        /// <summary>
        /// Returns the smallest power of two that is at least value, and 1 for value 1 or less. For
        /// example, 100 gives 128.
        /// </summary>
        int GetNearestPOT(int value)
        {
            int potValue = 1;
            while (potValue < value)
            {
                potValue *= 2;
            }
            return potValue;
        }

        /// <summary>
        /// This is a class, not a struct, so the percent written through the list index persists.
        /// It also means Remove finds the same instances shared by the snapshot and
        /// _cellColorDatas.
        /// </summary>
        class CellColorData
        {
            public int x;
            public int y;
            public Color fromColor;
            public Color toColor;
            public float percent;
        }
    }
}
