/*
 * Wraps one State value in an object built only through Create. It answers grouped questions
 * through predicates that overlap: for example, ClanWarCarrierPreview counts as carrier, preview
 * and clan.
 */
namespace Rambo
{
    public class GameState
    {
        public enum State
        {
            None,
            Location,
            Fight,
            MapPreview,
            GlobalMap,
            OurMine,
            PreviewLoading,
            LocationLoading,
            OurMineLoading,
            OurCarrier,
            PeaceCarrierPreview,
            ClanWarCarrierPreview,
            ClanWarPlayerBasePreview,
            ClanGlobalMap
        }

        private State _state;

        private GameState(){ }

        public static GameState Create(State state)
        {
            var gameState = new GameState();
            gameState._state = state;
            return gameState;
        }

        public override string ToString()
        {
            return _state.ToString();
        }

        /// <summary>
        /// Only the location and mine loading states count; PreviewLoading does not.
        /// </summary>
        public bool IsLoading { get { return _state == State.OurMineLoading || _state == State.LocationLoading; } }
        /// <summary>
        /// LocationLoading counts as a location, so LocationLoading makes IsLoading, IsLocation and
        /// IsOurLocation all true.
        /// </summary>
        public bool IsLocation { get { return _state == State.Location || _state == State.LocationLoading; } }
        public bool IsFight { get { return _state == State.Fight; } }
        public bool IsGlobalMap { get { return _state == State.GlobalMap; } }
        public bool IsClanGlobalMap { get { return _state == State.ClanGlobalMap; } }
        /// <summary>
        /// The own carrier and both carrier previews count, while the clan-war player base preview
        /// does not.
        /// </summary>
        public bool IsCarrier { get { return _state == State.OurCarrier || _state == State.PeaceCarrierPreview || _state == State.ClanWarCarrierPreview; } }
        public bool IsOurCarrier { get { return _state == State.OurCarrier; } }
        public bool IsPreview { get { return _state == State.MapPreview || _state == State.ClanWarPlayerBasePreview || _state == State.ClanWarCarrierPreview || _state == State.PeaceCarrierPreview; } }
        public bool IsOurMine { get { return _state == State.OurMine || _state == State.OurMineLoading; } }
        public bool IsClan { get { return _state == State.OurCarrier || _state == State.PeaceCarrierPreview || _state == State.ClanWarPlayerBasePreview || _state == State.ClanWarCarrierPreview; } }
        /// <summary>
        /// True in location, own-carrier and own-mine states, including their loading states;
        /// preview states are excluded.
        /// </summary>
        public bool IsOurLocation { get { return IsLocation || IsOurCarrier || IsOurMine; } }
    }
}
