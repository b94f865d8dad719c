// Stands in for the Helpshift Unity SDK (Helpshift.HelpshiftSdk): a support-desk service; nothing is shown,
// the desk records who signed in and what it was last asked to show.
namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk _instance;

        private HelpshiftSdk()
        {
        }

        /// <summary>The identifier the game signed in with.</summary>
        public string User { get; private set; }

        /// <summary>What was last asked to be shown: "conversation" or "faq:" and the section's publish id.</summary>
        public string Shown { get; private set; }

        public static HelpshiftSdk getInstance()
        {
            return _instance ?? (_instance = new HelpshiftSdk());
        }

        public void install()
        {
        }

        public void login(string identifier, string name, string email)
        {
            User = identifier;
        }

        public void setNameAndEmail(string userName, string email)
        {
        }

        public void showConversation()
        {
            Shown = "conversation";
        }

        public void showFAQSection(string sectionPublishId)
        {
            Shown = "faq:" + sectionPublishId;
        }
    }
}
