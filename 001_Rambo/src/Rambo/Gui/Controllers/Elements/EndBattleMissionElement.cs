using Elravan.Locale;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    /// <summary>
    /// The progress line of the mission in progress: at the battle end the current quest's description with
    /// its count, and over the main screen (the missions' marker) the description the mission card shows.
    /// </summary>
    public class EndBattleMissionElement : MonoBehaviour
    {
        [SerializeField] private Text _descriptionText;

        public void Init(ISharedLogic logic, string description)
        {
            gameObject.SetActive(true);
            _descriptionText.text = description;
        }

        /// <summary>
        /// The quest's short description gets the count, the required count and what is left, as on the
        /// mission card.
        /// </summary>
        public void Init(ISharedLogic logic, MissionQuestState questState)
        {
            Init(logic, Locale.TryGet(logic.Defs.missionQuests[questState.defId].shortDesc, questState.count,
                questState.requiredCount, Formatter.SplitNumber(questState.requiredCount - questState.count)));
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
