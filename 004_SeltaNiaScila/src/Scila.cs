using System;
using System.Globalization;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using SeltaNia.API;
using SeltaNia.Response;
using SeltaNia.Scila.API;
using SeltaNia.Scila.ResponseDataTypes;
using SeltaNia.Factory.API;
using SeltaNia.DeviceService.API;

namespace SeltaNia.Scila
{
    /// <inheritdoc/>
    /// <summary>
    /// This class represent the SCILA interface of the device and declares all direct-commands that shall be issued on it.
    /// </summary>
    public class Scila : SiLADevice, IScilaCommands, IIServiceFactory
    {
        internal Scila(Assembly device, String contractName, OperationDescriptionCollection operations, ServiceEndpoint endPoint, TimeSpan extraTimeout, String pmsId, String customDeviceId, String lockId) :
            base(device, contractName, operations, endPoint, extraTimeout, pmsId, customDeviceId, lockId)
        {
            base.StatusEvent += Scila_StatusEvent;
            if (ContractName != "SelnovikSCILA")
            {
                throw new InvalidOperationException("Not a SCILA");
            }
        }

        /// <summary>
        /// Creates a service client that talks directly to the device endpoint.
        /// </summary>
        /// <param name="deviceEndpointUri">The endpoint Uri of the device.</param>
        /// <returns>The service client for the given endpoint.</returns>
        public static SeltaNia.Scila.ServiceScilaWelnenix.SelnovikSCILAClient GetWelnenixServiceClient(Uri deviceEndpointUri)
        {
            return new SeltaNia.Scila.ServiceScilaWelnenix.SelnovikSCILAClient(new BasicHttpBinding(), new EndpointAddress(deviceEndpointUri));
        }

        /// <summary>
        /// Event that fires when previously registered notification-message was received.
        /// Use > Scila.RegisterEvent(scilaStatusParam.GetScilaStatusParam(), true) < and for only the first event > Scila.RegisterEvent(scilaStatusParam.GetScilaStatusParam(), false) < to register and unregister.
        /// For cylcic events (DURING, PERIOD) an Unregister command is automatically issued an cancels the registered job.
        /// </summary>
        public new event EventHandler<ScilaStatusEventArgs> StatusEvent;

        void Scila_StatusEvent(object sender, StatusEventArgs e)
        {
            StatusEvent?.Invoke(sender, new ScilaStatusEventArgs(e));
        }

        /// <summary>
        /// This method will process direct-commands without forwarding lockId and requestId and will use device-default responseTimeout.
        /// This method should only be used, if it's guaranteed, that there was no other part lockId, requestId or timeout value in between.
        /// If this cannot be guaranteed (like in a multi-user / multi-lockId environment) use this methods overload with all parameters instead.
        /// It is also only advised to use this method, if (and only if) all parameters are primitives.
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="commandId">CommandId of the SCILA direct-command to be executed as string.</param>
        /// <param name="parameter">Parameters of the command. Array length must be equal to the number of parameters expected by the command.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if there was an error processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public override ResponseValue Execute(string commandId, string[] parameter)
        {
            if (commandId == null) throw new ArgumentNullException(nameof(commandId));
            var validCommandId = commandId.ToUpperInvariant();
            switch (validCommandId)
            {
                case "GETCONFIGURATION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 2) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? configLevel = null;
                    if (parameter[0] != null)
                    {
                        configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return GetConfiguration(configLevel, parameter[1]).ToResponseValue();
                }
                case "SETCONFIGURATION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 3) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? configLevel = null;
                    if (parameter[0] != null)
                    {
                        configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return base.SetConfiguration(configLevel, parameter[1], parameter[2]);
                }
                case "GETPARAMETERS":
                {
                    return GetParameters().ToResponseValue();
                }
                case "SETPARAMETERS":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    return base.SetParameters(parameter[0]);
                }
                case "DELAY":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    TimeSpan duration;
                    try
                    {
                        duration = TimeSpan.Parse(parameter[0], CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        duration = XmlConvert.ToTimeSpan(parameter[0]);
                    }
                    return Delay(duration);
                }
                case "BOOSTCO2":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var boostDuration = Convert.ToUInt16(parameter[0], CultureInfo.InvariantCulture);
                    return BoostCo2(boostDuration);
                }
                case "CLOSEDOOR":
                {
                    return CloseDoor();
                }
                case "GETAUTOBOOSTCO2":
                {
                    return GetAutoBoostCo2().ToResponseValue();
                }
                case "GETCO2FLOWSTATUS":
                {
                    return GetCo2FlowStatus().ToResponseValue();
                }
                case "GETDOORSTATUS":
                {
                    return GetDoorStatus().ToResponseValue();
                }
                case "GETLIQUIDLEVEL":
                {
                    return GetLiquidLevel().ToResponseValue();
                }
                case "GETTEMPERATURE":
                {
                    return GetTemperature().ToResponseValue();
                }
                case "GETVALVESTATUS":
                {
                    return GetValveStatus().ToResponseValue();
                }
                case "MAINTENANCE":
                {
                    return Maintenance();
                }
                case "OPENDOOR":
                {
                    return OpenDoor();
                }
                case "PREPAREFORINPUT":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? position = null;
                    if (parameter[0] != null)
                    {
                        position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return PrepareForInput(position);
                }
                case "PREPAREFOROUTPUT":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? position = null;
                    if (parameter[0] != null)
                    {
                        position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return PrepareForOutput(position);
                }
                case "RETRIEVEBYPOSITIONID":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return RetrieveByPositionId(position);
                }
                case "SETAUTOBOOSTCO2":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var autoBoostCo2 = Convert.ToBoolean(parameter[0], CultureInfo.InvariantCulture);
                    return SetAutoBoostCo2(autoBoostCo2);
                }
                case "SETCO2NORMALFLOW":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var co2NormalFlow = Convert.ToBoolean(parameter[0], CultureInfo.InvariantCulture);
                    return SetCo2NormalFlow(co2NormalFlow);
                }
                case "SETTEMPERATURE":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 2) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    double? targetTemperature = null;
                    if (parameter[0] != null)
                    {
                        targetTemperature = Convert.ToDouble(parameter[0], CultureInfo.InvariantCulture);
                    }
                    bool? temperatureControl = null;
                    if (parameter[1] != null)
                    {
                        temperatureControl = Convert.ToBoolean(parameter[1], CultureInfo.InvariantCulture);
                    }
                    return SetTemperature(targetTemperature, temperatureControl);
                }
                case "STOREATPOSITION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return StoreAtPosition(position);
                }
                default:
                {
                    throw new CommandException(commandId, $"CommandId {commandId} is not supported.", new NotSupportedException());
                }
            }
        }

        /// <summary>
        /// Please use this method if you want to explicitly specify a requestId (normally reserved for internal use) and many more things.
        /// You can use this method for most device control (especially if you use multiple users/programms and requestIds).
        /// Use primitives as command parameters, or null if an optional parameter shall not be given.
        /// If command parameters are not primitives, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="commandId">CommandId of the SCILA direct-command to be executed as string.</param>
        /// <param name="requestId">RequestId to be used for this command execution. let this be null, if you don't care for it.</param>
        /// <param name="lockId">LockId of the requester. Must be valid, if a device lock is issued.</param>
        /// <param name="parameter">Parameters of the command. Array length must be equal to the number of parameters expected by the command.</param>
        /// <param name="responseTimeout">Optional: Response timeout for this command execution. Must be greater than 0. Overrides the device default.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs during execution.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid (for example responseTimeout &lt;= 0).</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public override ResponseValue Execute(string commandId, int? requestId, string lockId, string[] parameter, int responseTimeout)
        {
            if (commandId == null) throw new ArgumentNullException(nameof(commandId));
            var validCommandId = commandId.ToUpperInvariant();
            switch (validCommandId)
            {
                case "GETCONFIGURATION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 2) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? configLevel = null;
                    if (parameter[0] != null)
                    {
                        configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return GetConfiguration(requestId, lockId, configLevel, parameter[1], responseTimeout).ToResponseValue();
                }
                case "SETCONFIGURATION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 3) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? configLevel = null;
                    if (parameter[0] != null)
                    {
                        configLevel = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return base.SetConfiguration(requestId, lockId, configLevel, parameter[1], parameter[2], responseTimeout);
                }
                case "GETPARAMETERS":
                {
                    return GetParameters(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "SETPARAMETERS":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    return base.SetParameters(requestId, lockId, parameter[0], responseTimeout);
                }
                case "DELAY":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    TimeSpan duration;
                    try
                    {
                        duration = TimeSpan.Parse(parameter[0], CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        duration = XmlConvert.ToTimeSpan(parameter[0]);
                    }
                    return Delay(requestId, lockId, duration, responseTimeout);
                }
                case "BOOSTCO2":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var boostDuration = Convert.ToUInt16(parameter[0], CultureInfo.InvariantCulture);
                    return BoostCo2(requestId, lockId, boostDuration, responseTimeout);
                }
                case "CLOSEDOOR":
                {
                    return CloseDoor(requestId, lockId, responseTimeout);
                }
                case "GETAUTOBOOSTCO2":
                {
                    return GetAutoBoostCo2(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "GETCO2FLOWSTATUS":
                {
                    return GetCo2FlowStatus(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "GETDOORSTATUS":
                {
                    return GetDoorStatus(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "GETLIQUIDLEVEL":
                {
                    return GetLiquidLevel(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "GETTEMPERATURE":
                {
                    return GetTemperature(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "GETVALVESTATUS":
                {
                    return GetValveStatus(requestId, lockId, responseTimeout).ToResponseValue();
                }
                case "MAINTENANCE":
                {
                    return Maintenance(requestId, lockId, responseTimeout);
                }
                case "OPENDOOR":
                {
                    return OpenDoor(requestId, lockId, responseTimeout);
                }
                case "PREPAREFORINPUT":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? position = null;
                    if (parameter[0] != null)
                    {
                        position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return PrepareForInput(requestId, lockId, position, responseTimeout);
                }
                case "PREPAREFOROUTPUT":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    int? position = null;
                    if (parameter[0] != null)
                    {
                        position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    }
                    return PrepareForOutput(requestId, lockId, position, responseTimeout);
                }
                case "RETRIEVEBYPOSITIONID":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return RetrieveByPositionId(requestId, lockId, position, responseTimeout);
                }
                case "SETAUTOBOOSTCO2":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var autoBoostCo2 = Convert.ToBoolean(parameter[0], CultureInfo.InvariantCulture);
                    return SetAutoBoostCo2(requestId, lockId, autoBoostCo2, responseTimeout);
                }
                case "SETCO2NORMALFLOW":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var co2NormalFlow = Convert.ToBoolean(parameter[0], CultureInfo.InvariantCulture);
                    return SetCo2NormalFlow(requestId, lockId, co2NormalFlow, responseTimeout);
                }
                case "SETTEMPERATURE":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 2) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    double? targetTemperature = null;
                    if (parameter[0] != null)
                    {
                        targetTemperature = Convert.ToDouble(parameter[0], CultureInfo.InvariantCulture);
                    }
                    bool? temperatureControl = null;
                    if (parameter[1] != null)
                    {
                        temperatureControl = Convert.ToBoolean(parameter[1], CultureInfo.InvariantCulture);
                    }
                    return SetTemperature(requestId, lockId, targetTemperature, temperatureControl, responseTimeout);
                }
                case "STOREATPOSITION":
                {
                    if (parameter == null) throw new ArgumentNullException(nameof(parameter));
                    if (parameter.Length != 1) throw new ArgumentException("Wrong array length.", nameof(parameter));
                    var position = Convert.ToInt32(parameter[0], CultureInfo.InvariantCulture);
                    return StoreAtPosition(requestId, lockId, position, responseTimeout);
                }
                default:
                {
                    throw new CommandException(commandId, $"CommandId {commandId} is not supported.", new NotSupportedException());
                }
            }
        }

        /// <summary>
        /// constand.DELAY Waits for the specified duration of time and then completes.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="duration">Has to comply to xs:duration format.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue Delay(TimeSpan duration)
        {
            var parameterValues = new Object[] { null, LockId, duration };
            return __Execute("Delay", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.DELAY Waits for the specified duration of time and then completes.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="duration">Has to comply to xs:duration format.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue Delay(Int32? requestId, String lockId, TimeSpan duration, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, duration };
            return __Execute("Delay", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.BOOSTCO2 Starts a CO2 boost procedure by setting the flow to NORMAL (except a different CO2 normal mode was specified in the SetCO2 command (can be: INTERMITTENT, AUTO)) and opening the boost valve for the specified duration of time.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="boostDuration">Time in seconds for the CO2 boost duration</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue BoostCo2(UInt16 boostDuration)
        {
            var parameterValues = new Object[] { null, LockId, boostDuration };
            return __Execute("BoostCO2", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.BOOSTCO2 Starts a CO2 boost procedure by setting the flow to NORMAL (except a different CO2 normal mode was specified in the SetCO2 command (can be: INTERMITTENT, AUTO)) and opening the boost valve for the specified duration of time.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="boostDuration">Time in seconds for the CO2 boost duration</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue BoostCo2(Int32? requestId, String lockId, UInt16 boostDuration, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, boostDuration };
            return __Execute("BoostCO2", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.CLOSEDOOR Closes the door of the storage device.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue CloseDoor()
        {
            var parameterValues = new Object[] { null, LockId };
            return __Execute("CloseDoor", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.CLOSEDOOR Closes the door of the storage device.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue CloseDoor(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            return __Execute("CloseDoor", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.GETAUTOBOOSTCO2 Retrieves the boost CO2 mode.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetAutoBoostCo2> GetAutoBoostCo2()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetAutoBoostCO2", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetAutoBoostCo2>(_returnData.ReturnValue, new ResponseDataGetAutoBoostCo2(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETAUTOBOOSTCO2 Retrieves the boost CO2 mode.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetAutoBoostCo2> GetAutoBoostCo2(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetAutoBoostCO2", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetAutoBoostCo2>(_returnData.ReturnValue, new ResponseDataGetAutoBoostCo2(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETCO2FLOWSTATUS Request the CO2 flow status.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetCo2FlowStatus> GetCo2FlowStatus()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetCO2FlowStatus", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetCo2FlowStatus>(_returnData.ReturnValue, new ResponseDataGetCo2FlowStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETCO2FLOWSTATUS Request the CO2 flow status.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetCo2FlowStatus> GetCo2FlowStatus(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetCO2FlowStatus", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetCo2FlowStatus>(_returnData.ReturnValue, new ResponseDataGetCo2FlowStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETDOORSTATUS Retrieves the door status.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetDoorStatus> GetDoorStatus()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetDoorStatus", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetDoorStatus>(_returnData.ReturnValue, new ResponseDataGetDoorStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETDOORSTATUS Retrieves the door status.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetDoorStatus> GetDoorStatus(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetDoorStatus", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetDoorStatus>(_returnData.ReturnValue, new ResponseDataGetDoorStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETLIQUIDLEVEL Returns the sensor reading of the liquid level sensor.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetLiquidLevel> GetLiquidLevel()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetLiquidLevel", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetLiquidLevel>(_returnData.ReturnValue, new ResponseDataGetLiquidLevel(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETLIQUIDLEVEL Returns the sensor reading of the liquid level sensor.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetLiquidLevel> GetLiquidLevel(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetLiquidLevel", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetLiquidLevel>(_returnData.ReturnValue, new ResponseDataGetLiquidLevel(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETTEMPERATURE Retrieves the device temperature.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetTemperature> GetTemperature()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetTemperature", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetTemperature>(_returnData.ReturnValue, new ResponseDataGetTemperature(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETTEMPERATURE Retrieves the device temperature.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetTemperature> GetTemperature(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetTemperature", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetTemperature>(_returnData.ReturnValue, new ResponseDataGetTemperature(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETVALVESTATUS Request the CO2 valve status.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue<ResponseDataGetValveStatus> GetValveStatus()
        {
            var parameterValues = new Object[] { null, LockId };
            var _returnData = __Execute("GetValveStatus", parameterValues, ResponseTimeout);
            return new ResponseValue<ResponseDataGetValveStatus>(_returnData.ReturnValue, new ResponseDataGetValveStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.GETVALVESTATUS Request the CO2 valve status.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue<ResponseDataGetValveStatus> GetValveStatus(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            var _returnData = __Execute("GetValveStatus", parameterValues, responseTimeout);
            return new ResponseValue<ResponseDataGetValveStatus>(_returnData.ReturnValue, new ResponseDataGetValveStatus(_returnData.ResponseData));
        }

        /// <summary>
        /// constand.MAINTENANCE Opens the door and disables the temperature and CO2 control.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue Maintenance()
        {
            var parameterValues = new Object[] { null, LockId };
            return __Execute("Maintenance", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.MAINTENANCE Opens the door and disables the temperature and CO2 control.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue Maintenance(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            return __Execute("Maintenance", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.OPENDOOR Opens the door of the storage device.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue OpenDoor()
        {
            var parameterValues = new Object[] { null, LockId };
            return __Execute("OpenDoor", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.OPENDOOR Opens the door of the storage device.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue OpenDoor(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId };
            return __Execute("OpenDoor", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.PREPAREFORINPUT Preparation of the storage device for an input procedure, e.g. providing a certain position.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. Deviations from the normal storage cavity height are made possible by adding or subtracting (in 0.1 mm-steps) the intercepted requested height-offset to the standard height (LEFT or RIGHT). 2nd byte mandatory if 1st byte is given!</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue PrepareForInput(Int32? position)
        {
            var parameterValues = new Object[] { null, LockId, position ?? null };
            return __Execute("PrepareForInput", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.PREPAREFORINPUT Preparation of the storage device for an input procedure, e.g. providing a certain position.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. Deviations from the normal storage cavity height are made possible by adding or subtracting (in 0.1 mm-steps) the intercepted requested height-offset to the standard height (LEFT or RIGHT). 2nd byte mandatory if 1st byte is given!</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue PrepareForInput(Int32? requestId, String lockId, Int32? position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position ?? null };
            return __Execute("PrepareForInput", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.PREPAREFOROUTPUT Preparation of the storage device for an output procedure, e.g. providing a certain position.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. Deviations from the normal storage cavity height are made possible by adding or subtracting (in 0.1 mm-steps) the intercepted requested height-offset to the standard height (LEFT or RIGHT). 2nd byte mandatory if 1st byte is given!</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue PrepareForOutput(Int32? position)
        {
            var parameterValues = new Object[] { null, LockId, position ?? null };
            return __Execute("PrepareForOutput", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.PREPAREFOROUTPUT Preparation of the storage device for an output procedure, e.g. providing a certain position.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. Deviations from the normal storage cavity height are made possible by adding or subtracting (in 0.1 mm-steps) the intercepted requested height-offset to the standard height (LEFT or RIGHT). 2nd byte mandatory if 1st byte is given!</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue PrepareForOutput(Int32? requestId, String lockId, Int32? position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position ?? null };
            return __Execute("PrepareForOutput", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.RETRIEVEBYPOSITIONID Retrieve the labware from the storage by position id.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="position">Position id</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue RetrieveByPositionId(Int32 position)
        {
            var parameterValues = new Object[] { null, LockId, position };
            return __Execute("RetrieveByPositionId", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.RETRIEVEBYPOSITIONID Retrieve the labware from the storage by position id.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Position id</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue RetrieveByPositionId(Int32? requestId, String lockId, Int32 position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position };
            return __Execute("RetrieveByPositionId", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.SETAUTOBOOSTCO2 Let the device decide when to do boost CO2.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="autoBoostCo2">Enable or disable automatic</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue SetAutoBoostCo2(Boolean autoBoostCo2)
        {
            var parameterValues = new Object[] { null, LockId, autoBoostCo2 };
            return __Execute("SetAutoBoostCO2", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.SETAUTOBOOSTCO2 Let the device decide when to do boost CO2.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="autoBoostCo2">Enable or disable automatic</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue SetAutoBoostCo2(Int32? requestId, String lockId, Boolean autoBoostCo2, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, autoBoostCo2 };
            return __Execute("SetAutoBoostCO2", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.SETCO2NORMALFLOW Constant flow mode (FALSE) or Intermittent CO2 flow mode (TRUE).
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="co2NormalFlow">False = Constant CO flow, True = Intermittent CO2 flow.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue SetCo2NormalFlow(Boolean co2NormalFlow)
        {
            var parameterValues = new Object[] { null, LockId, co2NormalFlow };
            return __Execute("SetCO2NormalFlow", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.SETCO2NORMALFLOW Constant flow mode (FALSE) or Intermittent CO2 flow mode (TRUE).
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="co2NormalFlow">False = Constant CO flow, True = Intermittent CO2 flow.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue SetCo2NormalFlow(Int32? requestId, String lockId, Boolean co2NormalFlow, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, co2NormalFlow };
            return __Execute("SetCO2NormalFlow", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.SETTEMPERATURE Set a new target-temperature for the chamber.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="targetTemperature">Target temperature in degree Celsius.</param>
        /// <param name="temperatureControl">Optional: Enable or Disable Temperature control: If TRUE: target temperature must also be given. If FALSE: The chamber temperature will float freely (at room temperature). False is the  default and does not need to be specified.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue SetTemperature(Double? targetTemperature, Boolean? temperatureControl)
        {
            var parameterValues = new Object[] { null, LockId, targetTemperature ?? null, temperatureControl ?? null };
            return __Execute("SetTemperature", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.SETTEMPERATURE Set a new target-temperature for the chamber.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="targetTemperature">Target temperature in degree Celsius.</param>
        /// <param name="temperatureControl">Optional: Enable or Disable Temperature control: If TRUE: target temperature must also be given. If FALSE: The chamber temperature will float freely (at room temperature). False is the  default and does not need to be specified.</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue SetTemperature(Int32? requestId, String lockId, Double? targetTemperature, Boolean? temperatureControl, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, targetTemperature ?? null, temperatureControl ?? null };
            return __Execute("SetTemperature", parameterValues, responseTimeout);
        }

        /// <summary>
        /// constand.STOREATPOSITION Store at the provided position.
        /// Uses device-default responseTimeout.
        /// </summary>
        /// <param name="position">Position id</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        public ResponseValue StoreAtPosition(Int32 position)
        {
            var parameterValues = new Object[] { null, LockId, position };
            return __Execute("StoreAtPosition", parameterValues, ResponseTimeout);
        }

        /// <summary>
        /// constand.STOREATPOSITION Store at the provided position.
        /// Use null as function parameter for optional parameters that should not be set.
        /// Use primitives as function parameter. If non-primitives are to be used, ensure that the service responds to the same instance (http-keepalive)
        /// If not, there's no guarantee, that the lockId/LLRequestManager will receive the result of this command (is set via http-Headers and the lock is active).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Position id</param>
        /// <param name="responseTimeout">Optional: The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>
        /// The ResponseValue for this command may contain:
        /// * Data fields, for example returning the current position
        /// * A lockId, if no lockId was specified with the request. This lockId must either be used for the next command or be freed!
        /// * An IMText. This IMText is in the preferred Language specified in the deviceLocator.ini and shaker.ini
        /// </returns>
        /// <exception cref="InvalidOperationException">Thrown if too many concurrent calls are issued or a device error occurs while processing the command.</exception>
        /// <exception cref="ArgumentException">Thrown if a wrong array length is given or a given value is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if the parameter-array is not initialized.</exception>
        /// <exception cref="ActiveLockException">Thrown if the device is locked and does not respond due to the lock.</exception>
        /// <exception cref="FormatException">Thrown if the parameter(s) cannot be parsed.</exception>
        /// <exception cref="LoginFailedException">Thrown if ClearLock needs to fetch a new accessToken but fails.</exception>
        public ResponseValue StoreAtPosition(Int32? requestId, String lockId, Int32 position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position };
            return __Execute("StoreAtPosition", parameterValues, responseTimeout);
        }

        #region Additional Methods from Scila
        /// <summary>
        /// Prepare the oven for Input with Timeout defined by device-Locator (deprecated, please use no-timeout-overload)
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. 2nd byte mandatory if 1st one is used.</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue PrepareForInput(Int32? requestId, String lockId, Int32 position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position };
            return __Execute("PrepareForInput", parameterValues, responseTimeout);
        }
        /// <summary>
        /// Prepare the oven for Output with Timeout defined by Device-Locator (deprecated, please use no-timeout-overload)
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="position">Target position for input. Use the constants 0|LEFT|1|RIGHT. 2nd byte mandatory if 1st one is used.</param>
        /// <param name="responseTimeout">Must be greater than 0. Overrides the device default</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue PrepareForOutput(Int32? requestId, String lockId, Int32 position, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, position };
            return __Execute("PrepareForOutput", parameterValues, responseTimeout);
        }
        /// <summary>
        /// Start temperature control for this device (must only be used, if device has temperature control).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="targetTemperature">Target temperature in degree Celsius</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue StartTemperatureControl(Int32? requestId, String lockId, Double targetTemperature, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, targetTemperature, true };
            return __Execute("SetTemperature", parameterValues, responseTimeout);
        }
        /// <summary>
        /// Stop temperature control for this device (must only be used, if device has temperature control).
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue StopTemperatureControl(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var parameterValues = new Object[] { requestId ?? null, lockId, null, false };
            return __Execute("SetTemperature", parameterValues, responseTimeout);
        }

        /// <summary>
        /// Standard SiLA2 command GetParameters. Does not use device-default responseTimeout.
        /// This command reports all generic parameters that are not regarded as part of the current deviceState.
        /// This comprises parameters like DeviceType Name, SerialNumber, SoftwareVersion, ServiceRegistryId etc.
        /// </summary>
        /// <returns>ResponseData with data</returns>
        public ResponseValue<ResponseDataGetParameters> GetParameters()
        {
            var x = base.GetParameters();
            return new ResponseValue<ResponseDataGetParameters>(x.ReturnValue, new ResponseDataGetParameters(x.ResponseData));
        }

        /// <summary>
        /// Standard SiLA2command GetParameters
        /// This command reports all generic parameters that are not regarded as part of the current deviceState.
        /// This comprises parameters like DeviceType Name, SerialNumber, SoftwareVersion, ServiceRegistryId etc.
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ResponseData with data</returns>
        public ResponseValue<ResponseDataGetParameters> GetParameters(Int32? requestId, String lockId, Int32 responseTimeout)
        {
            var x = base.GetParameters(requestId, lockId, responseTimeout);
            return new ResponseValue<ResponseDataGetParameters>(x.ReturnValue, new ResponseDataGetParameters(x.ResponseData));
        }

        /// <summary>
        /// Perform SCILA SetParameters command - Does NOT use device-default responseTimeout.
        /// </summary>
        /// <param name="paramsXml">Input parameters xml for SCILA command SetParameters.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue SetParameters(ScilaParamsXml paramsXml)
        {
            if (paramsXml == null) throw new ArgumentNullException(nameof(paramsXml));
            var xml = paramsXml.GetParamsXml();
            return base.SetParameters(xml);
        }

        /// <summary>
        /// Perform SCILA SetParameters command to adjust Surface dimensions and/or Limit Heights
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="paramsXml">Input parameters xml for SCILA command SetParameters.</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue SetParameters(Int32? requestId, String lockId, ScilaParamsXml paramsXml, Int32 responseTimeout)
        {
            if (paramsXml == null) throw new ArgumentNullException(nameof(paramsXml));
            var xml = paramsXml.GetParamsXml();
            return base.SetParameters(requestId, lockId, xml, responseTimeout);
        }

        /// <summary>
        /// Perform SCILA GetConfiguration command - Does NOT use device-default responseTimeout.
        /// </summary>
        /// <param name="configLevel">Input parameters xml for SCILA command Enum: 0-100 MACHINE, 101-200 SUB_MACHINE, 201-300 INTRA_ROBOT, 301-400 ACCESSORY, 401-500 APPLICATION</param>
        /// <param name="password">optional password</param>
        /// <returns>ResponseData with data for SCILA command GetConfig</returns>
        public ResponseValue<ResponseDataGetConfiguration> GetConfiguration(Int32? configLevel, String password)
        {
            var x = base.GetConfiguration(configLevel, password);
            return new ResponseValue<ResponseDataGetConfiguration>(x.ReturnValue, new ResponseDataGetConfiguration(x.ResponseData));
        }

        /// <summary>
        /// Perform SCILA GetConfiguration command
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="configLevel">Input parameters xml for SCILA command Enum: 0-100 MACHINE, 101-200 SUB_MACHINE, 201-300 INTRA_ROBOT, 301-400 ACCESSORY, 401-500 APPLICATION</param>
        /// <param name="password">optional password</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ResponseData with data for SCILA command GetConfig</returns>
        public ResponseValue<ResponseDataGetConfiguration> GetConfiguration(Int32? requestId, String lockId, Int32? configLevel, String password, Int32 responseTimeout)
        {
            var x = base.GetConfiguration(requestId, lockId, configLevel, password, responseTimeout);
            return new ResponseValue<ResponseDataGetConfiguration>(x.ReturnValue, new ResponseDataGetConfiguration(x.ResponseData));
        }

        /// <summary>
        /// Perform SCILA SetConfiguration command
        /// </summary>
        /// <param name="configLevel">Input parameters xml for SCILA command Enum: 0-100 MACHINE, 101-200 SUB_MACHINE, 201-300 INTRA_ROBOT, 301-400 ACCESSORY, 401-500 APPLICATION</param>
        /// <param name="password">Give runlevel here (initially 0).</param>
        /// <param name="configXml">Configuration xml. As defined in Generic Device Itf, including this configuration value.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue SetConfiguration(Int32? configLevel, String password, ScilaConfigXml configXml)
        {
            if (configXml == null) throw new ArgumentNullException(nameof(configXml));
            var xml = configXml.GetParamsXml();
            return base.SetConfiguration(configLevel, password, xml);
        }

        /// <summary>
        /// Perform SCILA SetConfiguration command
        /// </summary>
        /// <param name="requestId">Can be used to control request/response correlation in either M2M or nested-remote UI environments. Let this value to null, if you don't care for it.</param>
        /// <param name="lockId">Use the lockId received by LockDevice before. It is used, to identify the favorite User/Origin before forwarding the command to the device.</param>
        /// <param name="configLevel">Input parameters xml for SCILA command Enum: 0-100 MACHINE, 101-200 SUB_MACHINE, 201-300 INTRA_ROBOT, 301-400 ACCESSORY, 401-500 APPLICATION</param>
        /// <param name="password">Give runlevel here (initially 0).</param>
        /// <param name="configXml">Configuration xml. As defined in Generic Device Itf, including this configuration value.</param>
        /// <param name="responseTimeout">The responseTimeout allows you to override the Service Response timeout in milliseconds. If this does not get set (or equal 0) then the device default (from deviceLocator.ini) is used.</param>
        /// <returns>ReponseValue without data</returns>
        public ResponseValue SetConfiguration(Int32? requestId, String lockId, Int32? configLevel, String password, ScilaConfigXml configXml, Int32 responseTimeout)
        {
            if (configXml == null) throw new ArgumentNullException(nameof(configXml));
            var xml = configXml.GetParamsXml();
            return base.SetConfiguration(requestId, lockId, configLevel, password, xml, responseTimeout);
        }

        /// <summary>
        /// Get a Client that is able to handle the Services of this Device, bound to the endpoint of this device.
        /// </summary>
        /// <returns>the service client that implements all commands as possible functions.</returns>
        IServiceInterface IIServiceFactory.GetServiceClient()
        {
            return new SeltaNia.Scila.Service.Service(DeviceEndpointUri);
        }
        #endregion
    }
}
