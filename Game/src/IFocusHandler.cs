/// <summary>
/// Something that asks FocusManager for the finger's focus.
/// </summary>
public interface IFocusHandler {
	void OnGetFocus();
}
