/*
 * Fills one tooltip row for a unique free chest. The title is formatted from the days logged and
 * days needed, the description is looked up by locale key, and the image is the chest's icon
 * sprite.
 */
using Elravan.Resources;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class FreeChestUniqueReward : MonoBehaviour
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _mainDesc;
        [SerializeField] private Image _chest;

        public void Init(ChestDef chest, string descId, int daysLogged, int daysNeeded)
        {
            _title.text = Elravan.Locale.Locale.TryGet("free_chest_unique_title", daysLogged, daysNeeded);
            _mainDesc.text = Elravan.Locale.Locale.TryGet(descId);
            _chest.sprite = ResourceStorage.Instance.Get<Sprite>(chest.icon).Asset;
        }
    }
}
