/*
 * Map item preview whose menu shows no stat table and an empty level line, instead of the model's
 * level text that the base preview would show.
 */
using System.Collections.Generic;
using Elravan.Common.Resources;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using Elravan.Resources;
using Rambo.Fx;

namespace Rambo.Views.Preview
{
    class DeployTransportPreview: MapItemPreview<IMapItemModel>
    {
        protected override Dictionary<MapItemMenuLabels.StatKey, float> GetObjectStats()
        {
            return null;
        }

        protected override string GetObjectLevelText()
        {
            return string.Empty;
        }
    }
}
