/// <summary>
/// Each value has a prefab "popups/Popup&lt;Type&gt;" in Resources.
/// </summary>
public enum PopupType {
	MainMenu,
	LoadAndSave,
	Shop,
	Achievements,
	Decoration,
	Confirm,
	Notify,
	QuestDialog,
	DayEnd,
	DayReport,
	NpcMatchSuccess
}
