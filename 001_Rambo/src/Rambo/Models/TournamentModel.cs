/*
 * Tracks the player's tournament and its current season from shared-logic data, and raises
 * SeasonStarted, SeasonCleared and SeasonEnded as that data changes. The constructor subscribes to
 * DataInited. Once data arrives, the model binds to the tournament, either at once or when it
 * appears, and then follows the tournament's current season and that season's result. State
 * combines the player level with this bound data. CheckTournamentEnd asks the shared logic to
 * close an overdue season before the caller continues.
 */
using System;
using Elravan.SharedLogic;
using lanvetor.rambo.gameData;
using Elravan.Server;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class TournamentModel : IDisposable
    {
        public enum TournamentState
        {
            MinLevel,
            NotStarted,
            InProgress,
            Ended
        }
        
        private readonly DataCenter _dataCenter;
        private readonly SharedLogic.ISharedLogic _logic;
        /// <summary>
        /// Stays null until OnTournamentInited runs.
        /// </summary>
        private Tournament _tournament;
        /// <summary>
        /// The tournament's current season; it is null between seasons.
        /// </summary>
        private Tournament_current _season;

        public event Action SeasonStarted;
        public event Action SeasonCleared;
        public event Action SeasonEnded;

        public TournamentModel(DataCenter dataCenter, SharedLogic.ISharedLogic logic)
        {
            _dataCenter = dataCenter;
            _logic = logic;
            _logic.DataInited += OnInit;
        }

        public TournamentState State
        {
            // The checks run in order: the level gate, then missing data, then a non-null result
            // meaning Ended, and otherwise InProgress. For example, level 5 with minPlayerLevel 8
            // gives MinLevel even while a season is running.
            get
            {
                if (_dataCenter.PlayerModel.Level < _logic.Defs.tournament.minPlayerLevel)
                    return TournamentState.MinLevel;

                if (_tournament == null || _season == null)
                    return TournamentState.NotStarted;

                if (_season.result != null)
                    return TournamentState.Ended;

                return TournamentState.InProgress;
            }
        }

        public int League { get {return _tournament == null ? 0 : _tournament.league; } }
        public string SeasonId {get {return _season == null ? null : _season.id;}}

        /// <summary>
        /// If tournament data is not there yet, the model waits for tournamentChanged.
        /// OnTournamentInited removes that handler, so the binding happens once.
        /// </summary>
        private void OnInit(GameData data)
        {
            if (data.self.tournament != null)
                OnTournamentInited(data.self.tournament);
            else
                data.self.tournamentChanged += OnTournamentInited;
        }

        private void OnTournamentInited(Tournament tournamentData)
        {
            _logic.Data.self.tournamentChanged -= OnTournamentInited;
            _tournament = tournamentData;
            _tournament.currentChanged += OnTournamentSeasonChanged;
            // InvokeTournamentStart runs only on later changes of current, so a season already
            // present at binding does not raise SeasonStarted.
            _tournament.currentChanged += InvokeTournamentStart;
            if (_tournament.current != null)
                OnTournamentSeasonChanged(_tournament.current);
        }

        private void InvokeTournamentStart(Tournament_current seasonData)
        {
            if (seasonData == null)
                return;
            
            if (SeasonStarted != null)
                SeasonStarted();
        }

        /// <summary>
        /// Moves the result subscription from the old season to the new one and reports the new
        /// season's result right away. A season that has already finished therefore raises
        /// SeasonEnded at once. A null season raises SeasonCleared instead.
        /// </summary>
        private void OnTournamentSeasonChanged(Tournament_current seasonData)
        {
            if (_season != null)
                _season.resultChanged -= OnResultChanged;
            _season = seasonData;
            if (_season != null)
            {
                _season.resultChanged += OnResultChanged;
                OnResultChanged(_season.result);
            }
            else
            {
                if (SeasonCleared != null)
                    SeasonCleared();
            }
        }

        /// <summary>
        /// A null result, meaning the season is still running, raises nothing.
        /// </summary>
        void OnResultChanged(Tournament_current_result result)
        {
            if (result != null)
            {
                if (SeasonEnded != null)
                    SeasonEnded();
            }
        }

        /// <summary>
        /// An end is due when the state is InProgress and the current time is at or past endTime.
        /// In that case cb is attached to both completion and error of TickTournamentEnd, so the
        /// caller continues on either outcome. Otherwise cb runs synchronously.
        /// </summary>
        public void CheckTournamentEnd(Action cb)
        {
            if (State == TournamentState.InProgress && _logic.TimeProvider.GetTime() >= _season.endTime)
            {
                var task = _logic.Commands.TickTournamentEnd();
                task.Complete += _ => cb();
                task.Error += _ => cb();
            }
            else
            {
                cb();
            }
        }

        public void Dispose()
        {
            _logic.Data.self.tournamentChanged -= OnTournamentInited;
            if (_tournament != null)
            {
                _tournament.currentChanged -= OnTournamentSeasonChanged;
                _tournament.currentChanged -= InvokeTournamentStart;
                if (_season != null) 
                    _season.resultChanged -= OnResultChanged;
            }

            SeasonCleared = null;
            SeasonEnded = null;
        }

        /// <summary>
        /// Returns endTime in the same units as TimeProvider.GetTime, or 0 when no season is bound.
        /// </summary>
        public double GetSessionEndTime()
        {
            if (_season != null)
                return _season.endTime;
            return 0;
        }
    }
}
