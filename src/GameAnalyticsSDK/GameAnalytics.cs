/*
 * Enumerations for player gender, error severity, resource flow direction and progression status,
 * each with Undefined as zero.
 */
namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Undefined = 0,
		male,
		female
	}

	public enum GAErrorSeverity
	{
		Undefined = 0,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}

	public enum GAResourceFlowType
	{
		Undefined = 0,
		Source,
		Sink
	}

	public enum GAProgressionStatus
	{
		Undefined = 0,
		Start,
		Complete,
		Fail
	}
}
