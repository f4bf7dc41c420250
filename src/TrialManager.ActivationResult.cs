public sealed partial class TrialManager
{
	/// <summary>
	/// What PromptForActivation found or what the user chose in the activation dialog.
	/// </summary>
	public enum ActivationResult
	{
		NotActivated,
		Registered,
		TrialExpired,
		TrialActive
	}
}
