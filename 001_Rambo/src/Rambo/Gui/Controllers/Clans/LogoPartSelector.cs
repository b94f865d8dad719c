/*
 * Generic horizontal carousel of logo parts that also serves as its own item factory. Init creates
 * a new SelectableGroup whose Changed event re-raises Select with the chosen item's data, then
 * builds the carousel, which calls Create for its items. Subclasses add each created item to
 * _group, so the group must exist before the carousel is initialized, and it does because Init
 * creates it first. One frame after Init, a coroutine enables scrolling only if the content is
 * wider than the view.
 */
using Rambo.Gui;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    abstract class LogoPartSelector<T> : MonoBehaviour, ICarouselFactory<T>
    {
        [SerializeField]
        private GameObject _logoPartPrefab;

        [SerializeField]
        private Text _header;

        [SerializeField]
        protected HorizontalLayoutGroup _frame;

        [SerializeField]
        private Carousel.CarouselHorizontalScroller _scroller;

        protected SelectableGroup _group;
        private Carousel<T> _carousel;
        protected int _itemWidth;

        public virtual ICarouselItem<T> Create()
        {
            // The element is found through the component that implements ICarouselItem<T>; the as
            // cast yields null if the prefab has none.
            var obj = _logoPartPrefab.InstantiateInParent(_frame.transform);
            var element = obj.GetComponent(typeof(ICarouselItem<T>)) as ICarouselItem<T>;
            return element;
        }

        public void Init(string header, List<T> items, int defaultSelected = -1)
        {
            _header.text = header;
            _group = new SelectableGroup();
            _group.Changed += OnItemChanged;
            _carousel = new Carousel<T>(_scroller, this);
            _carousel.Init(items);

            // The default of -1 means nothing is preselected; a non-negative value is an index
            // into the group.
            if (defaultSelected >= 0)
            {
                _group.Select(defaultSelected);
            }

            // The item width comes from the prefab's LayoutElement minWidth, truncated to int, and
            // is used as the step for discrete scrolling.
            _itemWidth = (int)_logoPartPrefab.GetComponent<LayoutElement>().minWidth;
            StartCoroutine(OnLayoutUpdated());
        }

        private IEnumerator OnLayoutUpdated()
        {
            // Waiting until the end of the frame lets the layout compute real sizes first. For
            // example, content 600 wide in a view 400 wide enables the scroller; with content 300
            // wide it stays off.
            yield return new WaitForEndOfFrame();
            var rect = _scroller.Content.rect;
            var overflown = rect.width > _scroller.ViewRect.rect.width;
            _scroller.enabled = overflown;
        }

        private void OnItemChanged(ISelectable selectable)
        {
            if (Select != null)
            {
                Select(((ICarouselItem<T>)selectable).Data);
            }
        }

        public event Action<T> Select;

        private void OnDestroy()
        {
            // Disposing the group and clearing Select drops the subscriptions made in Init.
            if (_group != null)
            {
                _group.Dispose();
            }

            Select = null;
        }
    }
}
