/*
 * Turns a global map cell into its presentation item: the cell's exact runtime type selects an
 * item class from a fixed table, and that class is created by reflection with the shared services.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo;
using Rambo.GlobalMap;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

public class GlobalMapItemFactory
{
    private readonly ITickScheduler _tickScheduler;
    private readonly ISharedLogic _sharedLogic;
    private readonly DataCenter _dataCenter;

    /// <summary>
    /// Lookup uses exact runtime types, so a cell subclass that is not listed throws in Create even
    /// if its base type is listed.
    /// </summary>
    private readonly Dictionary<Type, Type> _map = new Dictionary<Type, Type>()
    {
        {typeof(CarrierMapCell), typeof(ClanBaseMapItem)},
        {typeof(MineMapCell), typeof(MineMapItem)},
        {typeof(GlobalMapCell), typeof(GlobalMapItem)}
    };

    public GlobalMapItemFactory(ISharedLogic sharedLogic, DataCenter dataCenter, ITickScheduler tickScheduler)
    {
        _sharedLogic = sharedLogic;
        _dataCenter = dataCenter;
        _tickScheduler = tickScheduler;
    }

    public GlobalMapItem Create(GlobalMapCell model)
    {
        var type = model.GetType();
        if (!_map.ContainsKey(type))
            throw new Exception(string.Format("No model type specified for {0}. Check GlobalMapItemFactory", type.Name));

        var controllerType = _map[type];
        // Each mapped class needs a public constructor taking the cell, logic, data center and
        // scheduler in this order, and must be assignable to GlobalMapItem for the cast.
        return (GlobalMapItem) Activator.CreateInstance(controllerType, model, _sharedLogic, _dataCenter, _tickScheduler);
    }
}
