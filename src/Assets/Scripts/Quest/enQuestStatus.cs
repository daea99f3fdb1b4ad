/*
 * Five quest states: inactive, hidden, active, completed and failed.
 */
namespace NsQuest
{
	public enum enQuestStatus { inactive, hidden, active, completed, failed }
}
