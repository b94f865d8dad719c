/*
 * Dialog that shows the tournament leagues. Init places a copy of the leagues prefab in the
 * container and marks the player's current league. BackClick returns to the top-players dialog.
 */
using Elravan.Gui;
using Rambo;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.TopDialogElements;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class TournamentLeaguesDialog : GuiController
    {
        [SerializeField]
        private GameObject _leaguesPrefab;
        [SerializeField]
        private RectTransform _leaguesContainer;

        public void Init()
        {            
            var topDialogTournamentLeagues =
                _leaguesPrefab.InstantiateInParent<TopDialogTournamentLeagues>(_leaguesContainer, false);

            topDialogTournamentLeagues.SetCurrentLeague(_dataCenter.Tournament.League);
        }

        public void BackClick()
        {
            // Closes this dialog before showing TopDialog with the same data center and GUI
            // manager.
            Close();

            TopDialog.Show(_dataCenter, _guiManager);
        }
    }
}
