/*
 * Callbacks for inbox events. A new message arrives as a full object, while image downloads,
 * deletion and seen or read changes pass only the message identifier.
 */
namespace Helpshift
{
	public interface IHelpshiftInboxDelegate
	{
		void InboxMessageAdded(HelpshiftInboxMessage message);

		void IconImageDownloaded(string messageIdentifier);

		void CoverImageDownloaded(string messageIdentifier);

		void InboxMessageDeleted(string messageIdentifier);

		void InboxMessageMarkedAsSeen(string messageIdentifier);

		void InboxMessageMarkedAsRead(string messageIdentifier);
	}
}
