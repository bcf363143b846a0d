/*
 * Declares device commands: run or stop a named method, read actual temperature, get last data,
 * and open or close the door. Each has a short overload and a full one taking a nullable request
 * id, a lock id and a response timeout; calls that return data use a typed ResponseValue.
 */
using SeltaNia.Odtc.ResponseDataTypes;
using SeltaNia.Response;

namespace SeltaNia.Odtc.API
{
    public interface IOdtcCommands
    {
        ResponseValue ExecuteMethod(string methodName);
        ResponseValue ExecuteMethod(string methodName, int priority);
        /// <summary>
        /// Here priority is nullable, unlike the plain int in the two-argument overload.
        /// </summary>
        ResponseValue ExecuteMethod(int? requestId, string lockId, string methodName, int? priority, int responseTimeout);
        ResponseValue StopMethod();
        ResponseValue StopMethod(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataReadActualTemperature> ReadActualTemperature();
        ResponseValue<ResponseDataReadActualTemperature> ReadActualTemperature(int? requestId, string lockId, int responseTimeout);
        ResponseValue<ResponseDataGetLastData> GetLastData();
        ResponseValue<ResponseDataGetLastData> GetLastData(int? requestId, string lockId, int responseTimeout);
        ResponseValue OpenDoor();
        ResponseValue OpenDoor(int? requestId, string lockId, int responseTimeout);
        ResponseValue CloseDoor();
        ResponseValue CloseDoor(int? requestId, string lockId, int responseTimeout);
    }
}
