/// <summary>
/// Scripts on a UIElement's object that place themselves after the UI has been laid out.
/// </summary>
public interface ILateUIUpdate {
	void LateUIUpdate();
}
