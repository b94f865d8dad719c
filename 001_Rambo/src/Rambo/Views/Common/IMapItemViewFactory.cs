/*
 * Creates a view for a given model under a given parent GameObject.
 */
using Rambo.Common;
using Rambo.Models;
using UnityEngine;


namespace Rambo.Views.Common
{
    public interface IMapItemViewFactory
    {
        IMapItemView Create(GameObject parent, IMapItemModel model);
    }
}
