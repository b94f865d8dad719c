/*
 * Displays one quest reward as a resource icon with a count, a loaded image, or a hero-part icon,
 * turning on one container and hiding the others, and can mark the reward done with check marks.
 * Init picks the first present reward field in the order chest, resource, hero part, and throws
 * when none is set. Chest icons load asynchronously through a resource loader that is disposed
 * when replaced or when the element is destroyed.
 */
using System;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class DailyQuestRewardElement : MonoBehaviour
    {
        [SerializeField] GameObject _resourceRewardContainer;
        [SerializeField] Image _resourceRewardImage;
        [SerializeField] GameObject _resourceRewardCheck;
        [SerializeField] SpritesMap _spriteMap;
        [SerializeField] Text _resourceRewardCount;

        [SerializeField] GameObject _rewardImageContainer;
        [SerializeField] GameObject _rewardImageCheck;
        [SerializeField] GameObject _heroPartIconPrefab;
        [SerializeField] GameObject _heroPartIconReward;
        [SerializeField] Transform _heroPartIconContainer;
        [SerializeField] GameObject _heroPartCheck;

        [SerializeField] Image _rewardImage;
        private IResource<Sprite> _rewardImageLoader;
        /// <summary>
        /// Formatted count kept so SetDone can write it back.
        /// </summary>
        private string _resourceRewardCountText;

        public void Init( lanvetor.rambo.defData.DefData defs, MissionQuestState questState )
        {
            Init(defs, questState.reward);
        }

        public void Init(lanvetor.rambo.defData.DefData defs, MissionQuestRewardState reward)
        {
            if (reward.chest != null)
                SetRewardImage(defs.chests[reward.chest].icon);

            else if (reward.resource != null)
                SetResourceReward(reward.resource.type, reward.resource.amount);

            else if (reward.heroPart != null)
                SetHeroPartReward(defs.heroes[reward.heroPart.defId].smallIcon, reward.heroPart.amount);

            else
                throw new Exception("Unknown reward type");
        }

        public void InitResourceReward(string resourceId, int amount)
        {
            SetResourceReward(resourceId, amount);
        }

        public void SetDone(bool done)
        {
            // SetDone needs the resource, image and hero-part check objects assigned; done hides
            // the count text.
            if (_resourceRewardCheck == null || _rewardImageCheck == null)
                throw new Exception("Нельзя вызывать SetDone если не установлены элементы галочек");

            _resourceRewardCheck.SetActive(done);
            _rewardImageCheck.SetActive(done);

            _heroPartCheck.SetActive(done);

            _resourceRewardCount.text = _resourceRewardCountText;
            _resourceRewardCount.gameObject.SetActive( ! done );
        }

        private void SetRewardImage( string icon )
        {
            _heroPartIconReward.SetActive(false);

            _resourceRewardContainer.SetActive(false);
            _rewardImageContainer.SetActive(true);

            // A loader still pending from an earlier chest icon is disposed so only one request is
            // held.
            if ( _rewardImageLoader != null )
            {
                _rewardImageLoader.Dispose();
            }

            _rewardImageLoader = ResourceStorage.Instance.Get<Sprite>( icon );
            _rewardImageLoader.GetAsset( delegate(Sprite sprite)
                {
                    _rewardImage.sprite = sprite;
                    // Clearing the reference marks the load as finished, so neither a later call
                    // nor OnDestroy disposes it again.
                    _rewardImageLoader = null;
                }
            );
        }

        private void SetResourceReward(string resourceId, int amount)
        {
            _heroPartIconReward.SetActive(false);

            _resourceRewardContainer.SetActive(true);
            _rewardImageContainer.SetActive(false);
            _resourceRewardImage.sprite = _spriteMap.GetSprite(resourceId);
            _resourceRewardImage.SetNativeSize();
            _resourceRewardCountText = Formatter.ClipThousands(amount);
            _resourceRewardCount.text = _resourceRewardCountText;
        }

        private void SetHeroPartReward(string icon, int amount)
        {
            // Zeroes the layout's left padding for hero-part rewards; other reward types do not
            // reset it.
            GetComponent<HorizontalLayoutGroup>().padding.left = 0;

            _heroPartIconReward.SetActive(true);

            _resourceRewardContainer.SetActive(false);
            _rewardImageContainer.SetActive(false);

            // A new icon is instantiated into the container on each call.
            var heroPartIcon = _heroPartIconPrefab.InstantiateInParent<HeroPartIcon>(_heroPartIconContainer);
            heroPartIcon.SetIcon(icon, amount);
        }

        private void OnDestroy()
        {
            // Only a load that has not yet completed still holds a loader here.
            if ( _rewardImageLoader != null )
            {
                _rewardImageLoader.Dispose();
                _rewardImageLoader = null;
            }
        }
    }
}
