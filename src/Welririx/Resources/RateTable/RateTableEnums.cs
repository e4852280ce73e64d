namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// How a rate table detail charges. The database stores the number (RateTableDetail.RateType).
	/// </summary>
	public enum RateTableRateType
	{
		/// <summary>A fixed charge: the rate of step 1, whatever the usage.</summary>
		SingleStepRecurringFees = 1,
		/// <summary>The usage spread over up to ten steps, each charged at its own rate.</summary>
		SteppedUsage = 2
	}

	/// <summary>
	/// The ten steps of a rate table detail.
	/// </summary>
	public enum RateTableSteps
	{
		/// <summary>Step 1.</summary>
		Step1 = 1,
		/// <summary>Step 2.</summary>
		Step2 = 2,
		/// <summary>Step 3.</summary>
		Step3 = 3,
		/// <summary>Step 4.</summary>
		Step4 = 4,
		/// <summary>Step 5.</summary>
		Step5 = 5,
		/// <summary>Step 6.</summary>
		Step6 = 6,
		/// <summary>Step 7.</summary>
		Step7 = 7,
		/// <summary>Step 8.</summary>
		Step8 = 8,
		/// <summary>Step 9.</summary>
		Step9 = 9,
		/// <summary>Step 10.</summary>
		Step10 = 10
	}

	/// <summary>
	/// Columns of the step grid that shows a calculation detail.
	/// </summary>
	public enum RateTableDetailSteps
	{
		/// <summary>The usage billed in the step.</summary>
		BilledUsage = 0,
		/// <summary>The rate of the step.</summary>
		Rate = 1,
		/// <summary>The charge of the step.</summary>
		CalculatedCharge = 2
	}
}
