/// <summary>
/// Declares the reset, load and save operations of a persisted data store.
/// </summary>
public abstract class DataManager {

	public abstract void Reset();

	public abstract void Load();

	public abstract void Save();
	
}
