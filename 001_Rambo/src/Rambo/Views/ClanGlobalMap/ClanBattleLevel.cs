/*
 * Scene component of a clan battle level. It exposes inspector-set placements for the own and
 * enemy clans, its battle item prefab lists and its fog data. SetListener routes click events
 * through the level event handler, and SetEnabled prepares fog and lightmaps when the level is
 * turned on.
 */
using Rambo.Battle;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanBattleLevel : MonoBehaviour
    {
        [SerializeField]
        private ClanGlobalMapPlacement _ownClanPlacement;

        [SerializeField]
        private ClanGlobalMapPlacement _enemyClanPlacement;

        [SerializeField]
        private PrefabName[] _mainBattleItemPrefabs;

        [SerializeField]
        private PrefabName[] _battleItemPrefabs;

        [SerializeField]
        private SetLightmapPerPrefab _lightMapSettings;

        [SerializeField]
        private LevelEventHandler _levelEventHandler;

        [SerializeField]
        private Assets.Scripts.Rambo.Common.FogData _fog;

        public ClanGlobalMapPlacement OwnClanPlacement { get { return _ownClanPlacement; } }

        public ClanGlobalMapPlacement EnemyClanPlacement { get { return _enemyClanPlacement; } }

        public PrefabName[] MainBattleItemPrefabs { get { return _mainBattleItemPrefabs; } }

        public PrefabName[] BattleItemPrefabs { get { return _battleItemPrefabs; } }

        public Assets.Scripts.Rambo.Common.FogData Fog { get { return _fog; } }

        /// <summary>
        /// The event handler must be assigned in the inspector, because it is not null-checked.
        /// </summary>
        public void SetListener(IClickEventListener listener)
        {
            _levelEventHandler.SetListener(listener);
        }

        /// <summary>
        /// Only enabling has an effect: fog and lightmap settings are initialized if they are
        /// assigned, while SetEnabled(false) leaves them unchanged.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            if (enabled)
            {
                if (_fog != null)
                {
                    _fog.Initialize();
                }
                if (_lightMapSettings != null)
                {
                    _lightMapSettings.Initialize();
                }
            }
        }
    }
}
