/// <summary>
/// When a quest step runs: at start, at finish, or at each day's end.
/// </summary>
public enum QuestExecutionType {
	OnQuestStart,
	OnQuestFinished,
	OnEveryDayEnd
}
