/*
 * Toggles one league entry's marker that shows whether it is the player's current league.
 */
using UnityEngine;

namespace Rambo.Gui.Controllers.TopDialogElements
{
    public class TopDialogTournamentLeagueElement : MonoBehaviour
    {
        [SerializeField]
        private GameObject _currentLeagueMarker;

        public void SetCurrent(bool current)
        {
            _currentLeagueMarker.SetActive(current);
        }
    }
}
