// Stand-in for the Helpshift support SDK's HelpshiftSdk: takes its install keys, logs the conversation it would open.
namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static readonly HelpshiftSdk instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance()
        {
            return instance;
        }

        public void install(string apiKey, string domainName, string appId)
        {
        }

        public void showConversation()
        {
            UnityEngine.Debug.Log("Helpshift: conversation");
        }
    }
}
