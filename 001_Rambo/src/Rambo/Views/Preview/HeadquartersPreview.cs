/*
 * Headquarters preview that adds a flag image to the sniper tower preview. SetFlag may run before
 * the object with the FlagRenderer exists: it stores the sprite, and OnMapObjectInited applies it
 * again once the object is ready. The FlagRenderer is looked up among the children on first use
 * and then cached.
 */
using Elravan.Common.Resources;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using Elravan.Resources;
using Rambo.Fx;
using Rambo.Battle.Visualization;
using Rambo.Utils;
using Rambo.Battle.View;
using Rambo.Common;

namespace Rambo.Views.Preview
{
    public class HeadquartersPreview : SniperTowerPreview
    {
        private FlagRenderer _flag;
        private Sprite _flagTexture;

        public HeadquartersPreview()
        {
        }

        public void SetFlag(Sprite s)
        {
            _flagTexture = s;
            if (_flag == null)
            {
                _flag = gameObject.GetComponentInChildren<FlagRenderer>();
            }
            if (_flag != null)
            {
                _flag.SetFlagImg(s);
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            if (_flagTexture != null)
            {
                SetFlag(_flagTexture);
            }
        }
    }
}
