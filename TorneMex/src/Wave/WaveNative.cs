/*
 * Integer codes and bit flags for Acm metric queries, Acm stream conversion, wave callback
 * strategy and MP3 format fields. Flag values combine with OR, for example BlockAlign | Start =
 * 0x14.
 */
using System;

namespace TorneMex.Wave
{
	enum AcmMetrics
	{
		CountDrivers = 1,
		CountCodecs = 2,
		CountConverters = 3,
		CountFilters = 4,
		CountDisabled = 5,
		CountHardware = 6,
		CountLocalDrivers = 20,
		CountLocalCodecs = 21,
		CountLocalConverters = 22,
		CountLocalFilters = 23,
		CountLocalDisabled = 24,
		HardwareWaveInput = 30,
		HardwareWaveOutput = 31,
		MaxSizeFormat = 50,
		MaxSizeFilter = 51,
		DriverSupport = 100,
		DriverPriority = 101
	}

	[Flags]
	enum AcmStreamConvertFlags
	{
		BlockAlign = 0x00000004,
		Start = 0x00000010,
		End = 0x00000020
	}

	enum WaveCallbackStrategy
	{
		/// <summary>
		/// Use a function callback
		/// </summary>
		FunctionCallback,
		/// <summary>
		/// Create a new window
		/// </summary>
		NewWindow,
		/// <summary>
		/// Use an existing window
		/// </summary>
		ExistingWindow
	}

	enum Mp3WaveFormatId : ushort
	{
		Unknown = 0,
		Mpeg = 1,
		ConstantFrameSize = 2
	}

	/// <summary>
	/// PaddingIso is zero, so HasFlag(PaddingIso) is true for every value; test it by equality
	/// instead.
	/// </summary>
	[Flags]
	enum Mp3WaveFormatFlags
	{
		PaddingIso = 0,
		PaddingOn = 1,
		PaddingOff = 2
	}
}
