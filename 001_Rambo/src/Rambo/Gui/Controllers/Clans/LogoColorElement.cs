/*
 * Carousel item for one logo color: it stores the int value through the base Init and tints its
 * image with the color that Converter.HexToColor derives from it.
 */
using Rambo.Gui;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class LogoColorElement : LogoPartElement<int>
    {
        public override void Init(int color)
        {
            base.Init(color);
            _image.color = Converter.HexToColor(color);
        }
    }
}
