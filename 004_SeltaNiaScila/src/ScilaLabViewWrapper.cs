/*
 * Lets a caller poll the Scila device client for its status and data events instead of subscribing
 * to them, and defines the status-event, config and parameter types used with it. The constructor
 * hooks two handlers that only put each event into a queue. The Has properties tell whether
 * anything is waiting. The Get methods take events out in arrival order and return an Empty
 * instance when nothing is queued. Each XML builder adds a parameter only for properties that are
 * set, then formats the set.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using SeltaNia.API;
using SeltaNia.Response;

namespace SeltaNia.Scila
{
	// переходник для LabView
	public sealed class ScilaLabViewWrapper : Scila
	{
		/// <summary>
		/// Event handlers fill this on whatever thread raises the event while a poller drains it,
		/// so a concurrent queue avoids explicit locking.
		/// </summary>
		private readonly ConcurrentQueue<ScilaStatusEventArgs> _queueSE = new ConcurrentQueue<ScilaStatusEventArgs>();
		private readonly ConcurrentQueue<DataEventArgs> _queueDE = new ConcurrentQueue<DataEventArgs>();

		#region Ctor

		internal ScilaLabViewWrapper(System.Reflection.Assembly device, string contractName,
			System.ServiceModel.Description.OperationDescriptionCollection operations,
			System.ServiceModel.Description.ServiceEndpoint endPoint,
			TimeSpan extraTimeout,
			string pmsId,
			string customDeviceId,
			string lockId) :
			base(device, contractName, operations, endPoint, extraTimeout, pmsId, customDeviceId, lockId)
		{
			// Subscribing at construction keeps events that arrive before the first poll; the
			// queues grow until the caller drains them.
			StatusEvent += ScilaLabViewWrapper_StatusEvent;
			DataEvent += ScilaLabViewWrapper_DataEvent;
		}

		#endregion Ctor

		#region LabView specialized properties

		public bool HasStatusEvent
		{
			// Count is only a snapshot, so a following GetStatusEvent may still find the queue
			// empty and return Empty.
			get { return _queueSE.Count > 0; }
		}

		public bool HasDataEvent
		{
			get { return _queueDE.Count > 0; }
		}

		public ScilaStatusEventArgs GetStatusEvent()
		{
			// On an empty queue se stays null, and the fallback gives a fresh empty instance so
			// the caller never receives null.
			_queueSE.TryDequeue(out var se);
			return se ?? ScilaStatusEventArgs.Empty;
		}

		public DataEventArgs GetDataEvent()
		{
			_queueDE.TryDequeue(out var de);
			return de ?? DataEventArgs.Empty;
		}

		#endregion LabView specialized properties

		#region Event Handlers

		private void ScilaLabViewWrapper_StatusEvent(object sender, ScilaStatusEventArgs e)
		{
			_queueSE.Enqueue(e);
		}

		private void ScilaLabViewWrapper_DataEvent(object sender, DataEventArgs e)
		{
			_queueDE.Enqueue(e);
		}

		#endregion Event Handlers
	}

	#region StatusEventArgs

	public class ScilaStatusEventArgs : StatusEventArgs
	{
		#region Ctor

		/// <summary>
		/// Leaves every inherited property at its default and is reached only through Empty.
		/// </summary>
		private ScilaStatusEventArgs()
		{
		}

		public ScilaStatusEventArgs(StatusEventArgs sea)
		{
			if (sea == null) {
				throw new ArgumentNullException(nameof(sea));
			}

			Device = sea.Device;
			EventDescription = sea.EventDescription;
			ReturnValue = sea.ReturnValue;
		}

		#endregion Ctor

		#region Specialized properties

		public int InternalErrorCode
		{
			get
			{
				if (EventDescription?.Extensions != null) {
					try {
						// Element 1 is read as an invariant-culture integer, so "42" gives 42;
						// non-numeric text or a too-short list is caught and yields 0.
						return Convert.ToInt32(EventDescription.Extensions[1], CultureInfo.InvariantCulture);
					} catch (Exception) {}
				}

				return 0;
			}
		}

		public string ErrorClassification
		{
			get
			{
				try {
					// No null check here, so a null EventDescription or Extensions, or an empty
					// list, throws and is caught, giving an empty string.
					return EventDescription.Extensions[0];
				} catch (Exception) {
					return "";
				}
			}
		}

		/// <summary>
		/// Builds a new instance on each access, so callers cannot change a shared instance.
		/// </summary>
		public new static ScilaStatusEventArgs Empty => new ScilaStatusEventArgs();

		#endregion Specialized properties
	}

	#endregion StatusEventArgs

	#region ConfigXml

	public class ScilaConfigXml : ParamsXml
	{
		public DateTime? SysDateTime { get; set; }
		public Selnovik.NetworkType NetworkConfig { get; set; }
		public LogLevel? LogLevel { get; set; }
		public bool? UseDeviceClassDateTime { get; set; }
		public bool? SoapCompression { get; set; }

		public override string GetParamsXml()
		{
			var pSet = new ParameterSet();
			pSet.ParameterList = new System.Collections.Generic.List<Parameter>();

			if (SysDateTime.HasValue) {
				// The value is converted to UTC before formatting, so 12:00 local time at UTC+3 is
				// written as 09:00:00Z.
				var param = new Parameter()
				{
					AttributeName = "SysDateTime",
					ParamType = ParameterType.ParamTypeDatetime,
					ParamChoice = SysDateTime.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
				};

				pSet.ParameterList.Add(param);
			}

			if (NetworkConfig != null) {
				var param = new Parameter()
				{
					AttributeName = "NetworkConfig",
					ParamType = ParameterType.ParamTypeString,
					ParamChoice = Utilities.Serializer.SerializeNetworkXml(NetworkConfig)
				};

				pSet.ParameterList.Add(param);
			}

			if (LogLevel.HasValue) {
				var param = new Parameter()
				{
					AttributeName = "LogLevel",
					ParamType = ParameterType.ParamTypeString,
					ParamChoice = LogLevel.Value.ToString()
				};

				pSet.ParameterList.Add(param);
			}

			if (UseDeviceClassDateTime.HasValue) {
				var param = new Parameter()
				{
					AttributeName = "UseDeviceClassDateTime",
					ParamType = ParameterType.ParamTypeBoolean,
					ParamChoice = UseDeviceClassDateTime.Value.ToString(CultureInfo.InvariantCulture)
				};

				pSet.ParameterList.Add(param);
			}

			if (SoapCompression.HasValue) {
				var param = new Parameter()
				{
					AttributeName = "SoapCompression",
					ParamType = ParameterType.ParamTypeBoolean,
					ParamChoice = SoapCompression.Value.ToString(CultureInfo.InvariantCulture)
				};

				pSet.ParameterList.Add(param);
			}

			// If no property is set, the list stays empty and the XML is still produced.
			return PostXMLFormatter.Format(pSet.GetXML());
		}
	}

	#endregion ConfigXml

	#region ParamsXml

	public class ScilaParamsXml : ParamsXml
	{
		public int? Position { get; set; }
		public bool? WorkstationMode { get; set; }

		public override string GetParamsXml()
		{
			var pSet = new ParameterSet();
			pSet.ParameterList = new System.Collections.Generic.List<Parameter>();

			// Unlike ScilaConfigXml, the integer and boolean values go into ParamChoice as they
			// are, not as strings.
			if (Position.HasValue) {
				var param = new Parameter()
				{
					AttributeName = "Position",
					ParamType = ParameterType.ParamTypeInteger,
					ParamChoice = Position.Value
				};

				pSet.ParameterList.Add(param);
			}

			if (WorkstationMode.HasValue) {
				var param = new Parameter()
				{
					AttributeName = "WorkstationMode",
					ParamType = ParameterType.ParamTypeBoolean,
					ParamChoice = WorkstationMode.Value
				};

				pSet.ParameterList.Add(param);
			}

			return PostXMLFormatter.Format(pSet.GetXML());
		}
	}

	#endregion ParamsXml
}
