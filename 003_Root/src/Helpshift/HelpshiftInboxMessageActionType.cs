/*
 * Kinds of action an inbox message can carry; UNKNOWN is the zero value.
 */
namespace Helpshift
{
    public enum HelpshiftInboxMessageActionType
    {
        UNKNOWN,
        OPEN_DEEP_LINK,
        SHOW_FAQS,
        SHOW_FAQ_SECTION,
        SHOW_CONVERSATION,
        SHOW_SINGLE_FAQ,
        SHOW_ALERT_TO_RATE_APP
    }
}
