/*
 * Enums for Scila device states and log levels. The state enums reserve -2 for Unknown and some
 * use -1 for Error, while LogLevel runs from ALL at 0 up to OFF at 6 and has no unknown value.
 */
namespace SeltaNia.Scila
{
	public enum BoostState
	{
		Unknown = -2,
		Init = 0,
		Ready = 1,
		Delay = 2,
		Enabled = 3,
		WaitNext = 4,
		Deactivated = 5
	}

	public enum DoorState
	{
		Unknown = -2,
		PulledOut = 0,
		Opened = 1,
		Closed = 2,
		Moving = 3
	}

	public enum FlowStatus
	{
		Unknown = -2,
		OK = 0,
		NOK = 1
	}

	public enum LiquidLevel
	{
		Unknown = -2,
		Error = -1,
		Empty = 0,
		Low = 1,
		Normal = 2,
		Full = 3,
		Overfilled = 4
	}

	public enum LogLevel
	{
		ALL = 0,
		DEBUG = 1,
		INFO = 2,
		WARN = 3,
		ERROR = 4,
		FATAL = 5,
		OFF = 6
	}

	public enum ValveState
	{
		Unknown = -2,
		Error = -1,
		Closed = 0,
		Opened = 1
	}
}
