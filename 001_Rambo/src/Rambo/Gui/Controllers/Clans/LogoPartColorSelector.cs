/*
 * Logo color selector that casts each item built by the base class to LogoColorElement and adds it
 * to the shared selectable group, so choosing that item raises the selector's Select event.
 */
using Rambo.Gui;
using Rambo.Gui.Controllers.Clans;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    class LogoPartColorSelector : LogoPartSelector<int>
    {
        public override ICarouselItem<int> Create()
        {
            var item = (LogoColorElement)base.Create();
            _group.Add((ISelectable)item);
            return item;
        }
    }
}
