using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml;
using SeltaNia;
using SeltaNia.API;

namespace BELSATRO
{
    /// <summary>
    /// The panel of a device in its tab: the device, the checks before a command, logging.
    /// </summary>
    internal interface IDeviceControl
    {
        ISiLADevice SiLADevice { get; }

        /// <summary>
        /// False, after telling the user, when no command may be sent now; with checkDone also while a method or batch runs.
        /// </summary>
        bool PreCheck(bool checkDone = true);

        void Log(string message);

        void Log(TraceEventType type, int id, string message);

        /// <summary>
        /// Reads the device's status and logs it.
        /// </summary>
        void LogStatus();

        /// <summary>
        /// True while a method or a batch runs.
        /// </summary>
        bool IsBatchActive { get; }

        void RefreshStates();
    }

    /// <summary>
    /// An editable parameter value of a command.
    /// </summary>
    public interface IParamValue
    {
        ParamValue ParamValue { get; }

        bool AutoCommit { get; set; }

        string GetName();

        void Commit();
    }

    /// <summary>
    /// The value of one parameter of a command, kept as text and converted to the parameter's type.
    /// </summary>
    [Serializable]
    public class ParamValue
    {
        public ParamValue(Tuple<string, Type> nameAndType, string value, bool notNillable)
        {
            NameAndType = nameAndType ?? throw new ArgumentNullException(nameof(nameAndType));
            Value = value;
            NotNillable = notNillable;
        }

        public Tuple<string, Type> NameAndType { get; }

        public bool NotNillable { get; }

        public string Value { get; set; }

        /// <summary>The value may be chosen automatically (requestId).</summary>
        public bool HasAuto { get; set; }

        public bool IsAuto { get; set; }

        public string GetName()
        {
            return NameAndType.Item1;
        }

        /// <summary>
        /// The value in the parameter's type; null for a null value; throws on a wrong format.
        /// </summary>
        public object GetValue()
        {
            if (Value == null) return null;
            Type type = Nullable.GetUnderlyingType(NameAndType.Item2) ?? NameAndType.Item2;
            if (type == typeof(string)) return Value;
            if (type == typeof(TimeSpan))
            {
                return Value.StartsWith("P", StringComparison.Ordinal) || Value.StartsWith("-P", StringComparison.Ordinal)
                           ? XmlConvert.ToTimeSpan(Value)
                           : TimeSpan.Parse(Value, CultureInfo.InvariantCulture);
            }
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, Value);
        }
    }

    /// <summary>
    /// A command of the device with the values of its parameters, as shown in the advanced panel and kept in presets.
    /// </summary>
    [Serializable]
    public class CCommand
    {
        [NonSerialized]
        private List<UcParamValue> _ucParamValues = new List<UcParamValue>();

        public CCommand(KeyValuePair<CommandMetaData, List<Tuple<string, Type>>> command)
        {
            Command = command;
        }

        public KeyValuePair<CommandMetaData, List<Tuple<string, Type>>> Command { get; }

        public List<ParamValue> ParamValues { get; private set; } = new List<ParamValue>();

        public List<UcParamValue> UcParamValues
        {
            get { return _ucParamValues ?? (_ucParamValues = new List<UcParamValue>()); }
        }

        public CCommand Clone()
        {
            return new CCommand(Command)
            {
                ParamValues = ParamValues.Select(p => new ParamValue(p.NameAndType, p.Value, p.NotNillable) { HasAuto = p.HasAuto, IsAuto = p.IsAuto }).ToList()
            };
        }

        /// <summary>
        /// Forgets the values, so that the defaults are shown again.
        /// </summary>
        public void Clear()
        {
            ParamValues.Clear();
            foreach (UcParamValue control in UcParamValues) control.Dispose();
            UcParamValues.Clear();
        }
    }

    /// <summary>
    /// A saved batch of commands.
    /// </summary>
    [Serializable]
    public class BatchPreset
    {
        public string Name { get; set; }

        public List<CCommand> Commands { get; set; } = new List<CCommand>();

        public decimal Loops { get; set; }

        public bool LoopInfinite { get; set; }

        /// <summary>The device class the batch is for; "Unknown" for any device.</summary>
        public string DeviceType { get; set; } = "Unknown";

        public override string ToString()
        {
            return Name;
        }
    }
}
