// Stand-in for the Helpshift support SDK's HelpshiftSdk: keeps its install keys, opens no conversation.
namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static readonly HelpshiftSdk instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance()
        {
            return instance;
        }

        public string ApiKey { get; private set; }
        public string DomainName { get; private set; }
        public string AppId { get; private set; }
        public int ConversationsShown { get; private set; }

        public void install(string apiKey, string domainName, string appId)
        {
            ApiKey = apiKey;
            DomainName = domainName;
            AppId = appId;
        }

        public void showConversation()
        {
            ConversationsShown++;
        }
    }
}
