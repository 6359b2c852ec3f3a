/*
 * Shows citizens as current over maximum, redrawing every frame and also when either the count or
 * the maximum changes.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class CitizenDisplay : QuantityDisplay {
	#region Methods
	private void Update()
	{
		Display(ScoreManager.Citizen);
	}

	protected override void Register()
	{
		ScoreManager.OnMaxCitizenChanged += OnQuantityChanged;
		ScoreManager.OnCitizenChanged += OnQuantityChanged;

		Display(ScoreManager.Citizen);
		}

	protected override void Unregister() {
		ScoreManager.OnMaxCitizenChanged -= OnQuantityChanged;
		ScoreManager.OnCitizenChanged -= OnQuantityChanged;
		}

	protected override void Display(int citizenCount)
	{
		// Zero prints a bare "0" instead of using displayFormat; 12 citizens with a maximum of 20
		// reads "12/20".
		string value = citizenCount != 0 ? citizenCount.ToString(displayFormat) : "0";
		quantityLabel.text = value + "/" + ScoreManager.MaxCitizen;
		}
	#endregion
}
