/*
 * Drives a health bar through its material's "_Health" and "_Color" properties. SetColor stores
 * three colours for high, middle and low health; Init must come after it, because Init applies the
 * first colour and fills the bar. SetCurrentValue then updates the fill and picks a colour band.
 */
using UnityEngine;

namespace Rambo.Fx
{
    public class HealthBar : MonoBehaviour
    {
        // ReSharper disable InconsistentNaming
        [SerializeField] private MeshRenderer _bar;
        // ReSharper restore InconsistentNaming
        
        readonly Color[] _colors = new Color[3];

        float _cur;

        public void SetColor(Color color)
        {
            SetColor(color, color, color);
        }

        public void SetColor(Color color1, Color color2, Color color3)
        {
            _colors[0] = color1;
            _colors[1] = color2;
            _colors[2] = color3;
        }

        public void Init()
        {
            // Init is the only place that shows a full bar, since SetCurrentValue ignores values
            // at or above 1.
            _cur = 1f;
            _bar.material.SetFloat( "_Health", 1f );
            _bar.material.SetColor("_Color", _colors[0]);
        }

        public void SetCurrentValue(float value)
        {
            _cur = value;
            UpdateProgressBar();
        }

        void UpdateProgressBar()
        {
            // A value at or above 1 leaves the material untouched.
            if (_cur >= 1f)
            {
                return;
            }

            if (_cur <= 0f)
            {
                _bar.material.SetFloat("_Health", 0f);
            }

            _bar.material.SetFloat("_Health", _cur);

            // Bands by strict comparison: 0.8 gets colour 0, exactly 0.66 gets colour 1, 0.5 gets
            // colour 1, and 0.2 gets colour 2.
            if (_cur > 0.66f)
            {
                _bar.material.SetColor("_Color", _colors[0]);
            }
            else if (_cur > 0.33f)
            {
                _bar.material.SetColor("_Color", _colors[1]);
            }
            else
            {
                _bar.material.SetColor("_Color", _colors[2]);
            }
        }
    }
}
