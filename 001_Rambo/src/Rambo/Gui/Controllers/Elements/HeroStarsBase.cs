/*
 * Contract for star widgets: Init draws stars for a value, and Clear removes them.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{

    public abstract class HeroStarsBase : MonoBehaviour
    {
        public abstract void Init(int value, TextAnchor alignment, Vector2? starImageSize = null);

        public abstract void Clear();
    }
}
