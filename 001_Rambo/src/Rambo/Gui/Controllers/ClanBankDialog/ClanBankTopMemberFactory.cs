/*
 * Creates top-list rows for the carousel. Each Create call instantiates a new ClanBankTopElement
 * from the prefab under the shared container and returns it without data; the carousel fills it by
 * calling Init.
 */
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
    public class ClanBankTopMemberFactory : ICarouselFactory<ClanBankTopMemberData>
    {
		private readonly ClanBankTopElement _prefab;
		private readonly RectTransform _container;


		public ClanBankTopMemberFactory(ClanBankTopElement prefab, RectTransform container)
		{
			_prefab = prefab;
            _container = container;
        }
        
		#region ICarouselFactory
		public ICarouselItem<ClanBankTopMemberData> Create()
		{
			ClanBankTopElement element = _prefab.gameObject.InstantiateInParent<ClanBankTopElement>(_container);
			return element;
		}
		#endregion
	}
}
