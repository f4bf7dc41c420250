/// <summary>
/// Holds one ActivationResult that callers share through the static instance from GetInstance:
/// SetHandle stores the value and GetHandle reads it back.
/// </summary>
public sealed class SingletonHolder {

	private TrialManager.ActivationResult activationResult;

	public SingletonHolder() {
	}

	private static SingletonHolder instance = new SingletonHolder();
	public static SingletonHolder GetInstance() {
		return instance;
	}

	/// <summary>
	/// Returns the field's default until SetHandle has stored a value on this same instance.
	/// </summary>
	public TrialManager.ActivationResult GetHandle() {
		return activationResult;
	}

	public void SetHandle(TrialManager.ActivationResult value) {
		activationResult = value;
	}
}
