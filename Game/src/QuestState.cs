/// <summary>
/// Quest states from None through Starting and InProgress to Finished.
/// </summary>
public enum QuestState {
	None,
	Starting,
	InProgress,
	Finished
}
