/*
 * Buffers a device's status and data events in thread-safe queues so a caller can poll for them
 * instead of handling callbacks. The internal constructor subscribes both handlers, which append
 * each event in arrival order. HasStatusEvent and HasDataEvent report whether items are pending,
 * and GetStatusEvent and GetDataEvent remove the oldest one.
 */
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Reflection;
using System.ServiceModel.Description;
using Utilities;
using SeltaNia.DeviceService;
using SeltaNia.Response.DataEvent;

namespace SeltaNia.Odtc 
{
	public sealed class OdtcLabViewWrapper : Odtc 
	{
		private readonly ConcurrentQueue<OdtcStatusEventArgs> _queueSE = new ConcurrentQueue<OdtcStatusEventArgs>();
		private readonly ConcurrentQueue<OdtcDataEventArgs> _queueDE = new ConcurrentQueue<OdtcDataEventArgs>();

		/// <summary>
		/// Passes nulls and a zero timeout to the base and subscribes to no event, so both queues
		/// stay empty and the getters return only Empty.
		/// </summary>
		public OdtcLabViewWrapper()
			:base(null, null, null, null, TimeSpan.Zero, null, null, null) {}

		internal OdtcLabViewWrapper(Assembly device, string contractName, OperationDescriptionCollection operations, ServiceEndpoint endPoint, TimeSpan extraTimeout, string pmsId, string customDeviceId, string lockId)
			: base(device, contractName, operations, endPoint, extraTimeout, pmsId, customDeviceId, lockId) 
		{
			StatusEvent += OdtcLabViewWrapper_StatusEvent;
			DataEvent   += OdtcLabViewWrapper_DataEvent;
		}

		public bool HasStatusEvent 
		{
			get { return _queueSE.Count > 0; }
		}

		public bool HasDataEvent 
		{
			get { return _queueDE.Count > 0; }
		}

		/// <summary>
		/// Never returns null. If the queue is empty, even after HasStatusEvent was true but
		/// another caller dequeued first, it returns OdtcStatusEventArgs.Empty.
		/// </summary>
		public OdtcStatusEventArgs GetStatusEvent() 
		{
			OdtcStatusEventArgs odtcSeArgs;
			_queueSE.TryDequeue(out odtcSeArgs);
			if (odtcSeArgs == null) 
			{
				return OdtcStatusEventArgs.Empty;
			}
			return odtcSeArgs;
		}

		public OdtcDataEventArgs GetDataEvent()
		{
			OdtcDataEventArgs odtcDeArgs;
			// As with status events, an empty queue gives OdtcDataEventArgs.Empty, whose
			// GetSensorValues returns null.
			_queueDE.TryDequeue(out odtcDeArgs);
			if (odtcDeArgs == null) 
			{
				return OdtcDataEventArgs.Empty;
			}
			return odtcDeArgs;
		}
		
		void OdtcLabViewWrapper_StatusEvent(object sender, OdtcStatusEventArgs e)
		{
			_queueSE.Enqueue(e);
		}
		
		void OdtcLabViewWrapper_DataEvent(object sender, OdtcDataEventArgs e)
		{
			_queueDE.Enqueue(e);
		}

	}
}
