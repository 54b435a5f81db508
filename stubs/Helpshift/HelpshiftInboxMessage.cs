// Stand-in for the Helpshift support SDK's HelpshiftInboxMessage (named by the project's IHelpshiftInboxDelegate; no member is read).
namespace Helpshift
{
    public class HelpshiftInboxMessage
    {
    }
}
