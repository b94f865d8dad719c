/*
 * Marks only the entry whose array index equals the given league; an index outside the array, such
 * as -1, marks none.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentLeagues : MonoBehaviour
    {
        [SerializeField]
        private TopDialogTournamentLeagueElement[] _leagueElements;

        public void SetCurrentLeague(int league)
        {
            for (int i = 0; i < _leagueElements.Length; i++)
            {
                _leagueElements[i].SetCurrent(i == league);
            }
        }
    }
}
