/*
 * Turns a generic data event into a device-specific one and unpacks its payload into named, scaled
 * sensor readings. The internal constructor copies the four base properties. GetSensorValues then
 * reads the first experiment step's data series: series 0 holds the times, and series 1 to 3 hold
 * readings taken at the same indexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SeltaNia.API;
using SeltaNia.Response.DataEvent;

namespace SeltaNia.Odtc
{
	public class OdtcDataEventArgs : DataEventArgs 
	{
		/// <summary>
		/// Used only by Empty, so every inherited property stays at its default.
		/// </summary>
		private OdtcDataEventArgs() 
		{
		}

		internal OdtcDataEventArgs(DataEventArgs dea) 
		{
			if (dea == null)
			{
				throw new ArgumentNullException(nameof(dea));
			}

			CommandId = dea.CommandId;
			Device = dea.Device;
			DataValue = dea.DataValue;
			RequestId = dea.RequestId;
		}

		public OdtcDataEventSensorValue[] GetSensorValues()
		{
			// Any missing level of the payload yields null rather than an empty array, so callers
			// must check for both.
			if (DataValue == null) { return null; }
			if (DataValue.ComplexResponse == null) { return null; }
			if (DataValue.ComplexResponse.experimentStep == null) { return null; }
			if (DataValue.ComplexResponse.experimentStep.Length == 0) { return null; }
			if (DataValue.ComplexResponse.experimentStep[0].dataSeries == null) { return null; }

			var retList = new List<OdtcDataEventSensorValue>();

			dataSeriesType[] dataSeries = DataValue.ComplexResponse.experimentStep[0].dataSeries;

			try
			{
				// At most five samples are read. An index past the end of a series ends the loop
				// early through the IndexOutOfRangeException handler, which returns the readings
				// gathered so far.
				for (int i = 0; i < 5; i++) // iterate over time
				{
					for (int j = 1; j < 4; j++)
					{
						// A missing item makes the conditional chain yield null, which Convert
						// turns into 0, so the next check skips that sample.
						int expTime = Convert.ToInt32(((seriesIntegerValueType)dataSeries[0].seriesValueSet?.Items?[i])?.Value, CultureInfo.InvariantCulture);
						if (expTime <= 0) { continue; }
						int value = Convert.ToInt32(((seriesIntegerValueType)dataSeries[j].seriesValueSet?.Items?[i])?.Value, CultureInfo.InvariantCulture);

						OdtcDataEventSensorValue val;
						// The series position fixes the name, and each reading becomes one entry.
						// For example, a time of 2500 and a value of 3712 give Time 2.5 and Value
						// 37.12.
						switch (j)
						{
							case 1: 
								val = new OdtcDataEventSensorValue("Target", expTime / 1000d, value / 100d);
								break;
							case 2: 
								val = new OdtcDataEventSensorValue("Current",expTime / 1000d, value / 100d);
								break;
							case 3: 
                                val = new OdtcDataEventSensorValue("Lid",expTime / 1000d, value / 100d);
								break;
							default:
								throw new NotSupportedException("invalid iterator");
						}

						retList.Add(val);
					}
				}
			}
			catch (System.IndexOutOfRangeException)
			{
				// ignoriere kaputte liste
			}
			catch (Exception)
			{
				throw;
			}

			return retList.ToArray();
		}

		/// <summary>
		/// Each read builds a new instance with all properties at their defaults, which serves as
		/// the no-event result when polling.
		/// </summary>
		public static OdtcDataEventArgs Empty { get { return new OdtcDataEventArgs(); } }

	}

	public class OdtcDataEventSensorValue
	{
		public string Name { get; }
		public double Time { get; }
		public double Value { get; }

		internal OdtcDataEventSensorValue(string name, double time, double value)
		{
			Name = name;
			Time = time;
			Value = value;
		}
	}
}
