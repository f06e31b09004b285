/// <summary>
/// A save that SaveGameManager writes and reads.
/// </summary>
public interface ISaveGame {
}
