// Stands in for the Helpshift Unity SDK (Helpshift.HelpshiftSdk): a support-desk service; nothing is shown.
namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk _instance;

        private HelpshiftSdk()
        {
        }

        public static HelpshiftSdk getInstance()
        {
            return _instance ?? (_instance = new HelpshiftSdk());
        }

        public void install()
        {
        }

        public void login(string identifier, string name, string email)
        {
        }

        public void setNameAndEmail(string userName, string email)
        {
        }

        public void showConversation()
        {
        }

        public void showFAQSection(string sectionPublishId)
        {
        }
    }
}
