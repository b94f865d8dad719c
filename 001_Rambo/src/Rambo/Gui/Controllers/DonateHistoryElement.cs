/*
 * One donation history row. Init writes the donor name and the elapsed time as formatted by the
 * converter. It hands the resources to a ResourcesElement, which builds one widget per resource.
 */
using Rambo.Models;
using Rambo.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class DonateHistoryElement : MonoBehaviour
    {
        [SerializeField]
        Text _name;
        [SerializeField]
        Text _time;
        [SerializeField]
        ResourcesElement _resources;

        public void Init(string name, long time, PlayerResources resources)
        {
            _name.text = name;
            _time.text = Converter.MsToFormatedStringShort(time);
            _resources.Init(resources);
        }
    }
}
