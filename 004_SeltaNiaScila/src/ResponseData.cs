/*
 * Turns a generic Response.ResponseData into typed results for single commands: CO2 auto boost,
 * CO2 flow, door status, liquid level, temperature and valve status. Each constructor copies the
 * envelope fields from the instance it is given. Where enough parameters are present, it then
 * parses parameter text into enum properties, which otherwise stay Unknown. The plain string,
 * bool, int and double accessors cast a parameter entry by index on every read. A null argument
 * leaves every property at its default.
 */
using System;

namespace SeltaNia.Scila
{
    /// <summary>
    /// Entry 0 of the parameter list holds the auto-boost flag and entry 1 holds a boost-state
    /// name.
    /// </summary>
    public class ResponseDataGetAutoBoostCo2 : Response.ResponseData
    {
        /// <summary>
        /// Stays Unknown when the constructor returns early: on null input, on a null parameter
        /// list or on fewer than two entries.
        /// </summary>
        public BoostState BoostState { get; } = BoostState.Unknown;


        internal ResponseDataGetAutoBoostCo2(Response.ResponseData rd)
        {
            // A null source gives an instance holding only defaults, and no exception is thrown
            // here.
            if (rd == null)
                return;

            // The envelope is copied field by field, so any field added to the base type must also
            // be copied in each constructor in this file.
            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;

            if (rd.ParameterList == null)
                return;
            // Index 1 is read below, so two entries are the minimum. A list with one entry leaves
            // BoostState at Unknown.
            if (rd.ParameterList.Count < 2)
                return;

            // By default Enum.Parse is case-sensitive and throws ArgumentException for a name that
            // BoostState does not define. A numeric string is accepted even when no member has
            // that value.
            this.BoostState = (BoostState)Enum.Parse(typeof(BoostState), (string)this.ParameterList[1].ParamChoice);
        }


        /// <summary>
        /// The entry is cast on each read with no bounds check, and the cast throws if the entry
        /// does not hold a bool.
        /// </summary>
        public bool AutoBoostCO2 => (bool)this.ParameterList[0].ParamChoice;
        public string BoostStateString => (string)this.ParameterList[1].ParamChoice;
    }

    public class ResponseDataGetCo2FlowStatus : Response.ResponseData
    {
        public FlowStatus FlowStatus { get; } = FlowStatus.Unknown;


        internal ResponseDataGetCo2FlowStatus(Response.ResponseData rd)
        {
            if (rd == null)
                return;

            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;
            
            // This response carries a single Parameter, not a list. When it is null, FlowStatus
            // stays Unknown.
            if (rd.Parameter == null)
                return;

            this.FlowStatus = (FlowStatus)Enum.Parse(typeof(FlowStatus), (string)this.Parameter.ParamChoice);
        }


        public string CO2FlowStatus => (string)this.Parameter.ParamChoice;
    }

    public class ResponseDataGetDoorStatus : Response.ResponseData
    {
        public DoorState Door1State { get; } = DoorState.Unknown;
        public DoorState Door2State { get; } = DoorState.Unknown;
        public DoorState Door3State { get; } = DoorState.Unknown;
        public DoorState Door4State { get; } = DoorState.Unknown;


        internal ResponseDataGetDoorStatus(Response.ResponseData rd)
        {
            if (rd == null)
                return;

            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;

            if (rd.ParameterList == null)
                return;
            // Entry 0 is the position and entries 1 to 4 are the four door states, so five entries
            // are required. With only four, all four doors stay Unknown.
            if (rd.ParameterList.Count < 5)
                return;

            this.Door1State = (DoorState)Enum.Parse(typeof(DoorState), (string)this.ParameterList[1].ParamChoice);
            this.Door2State = (DoorState)Enum.Parse(typeof(DoorState), (string)this.ParameterList[2].ParamChoice);
            this.Door3State = (DoorState)Enum.Parse(typeof(DoorState), (string)this.ParameterList[3].ParamChoice);
            this.Door4State = (DoorState)Enum.Parse(typeof(DoorState), (string)this.ParameterList[4].ParamChoice);
        }


        public int Position => (int)this.ParameterList[0].ParamChoice;
        /// <summary>
        /// These accessors read the same entries as Door1State to Door4State, but return the
        /// unparsed text.
        /// </summary>
        public string Drawer1 => (string)this.ParameterList[1].ParamChoice;
        public string Drawer2 => (string)this.ParameterList[2].ParamChoice;
        public string Drawer3 => (string)this.ParameterList[3].ParamChoice;
        public string Drawer4 => (string)this.ParameterList[4].ParamChoice;
    }

    public class ResponseDataGetLiquidLevel : Response.ResponseData
    {
        public LiquidLevel LiquidLevel { get; } = LiquidLevel.Unknown;


        internal ResponseDataGetLiquidLevel(Response.ResponseData rd)
        {
            if (rd == null)
                return;

            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;

            // Without a Parameter, LiquidLevel stays Unknown instead of being parsed.
            if (rd.Parameter == null)
                return;

            this.LiquidLevel = (LiquidLevel)Enum.Parse(typeof(LiquidLevel), (string)this.Parameter.ParamChoice);
        }


        public string LiquidLevelString => (string)this.Parameter.ParamChoice;
    }

    public class ResponseDataGetTemperature : Response.ResponseData
    {
        double currentTemperature;
        double targetTemperature;
        bool temperatureControl;

        /// <summary>
        /// This constructor parses nothing. The values are read lazily by the getters below, so a
        /// short or malformed list fails only when a getter is called.
        /// </summary>
        internal ResponseDataGetTemperature(Response.ResponseData rd)
        {
            if (rd == null)
                return;

            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;
        }


        public double CurrentTemperature
        {
            get
            {
                // Entry 0 is the current temperature, entry 1 the target and entry 2 the control
                // flag. Each read casts the entry again and overwrites the backing field, and the
                // cast throws if the entry does not hold a double.
                this.currentTemperature = (double)this.ParameterList[0].ParamChoice;
                return this.currentTemperature;
            }
        }
        public double TargetTemperature
        {
            get
            {
                this.targetTemperature = (double)this.ParameterList[1].ParamChoice;
                return this.targetTemperature;
            }
        }
        public bool TemperatureControl
        {
            get
            {
                this.temperatureControl = (bool)this.ParameterList[2].ParamChoice;
                return this.temperatureControl;
            }
        }
    }

    public class ResponseDataGetValveStatus : Response.ResponseData
    {
        public ValveState H2O { get; } = ValveState.Unknown;
        public ValveState Gas_Normal { get; } = ValveState.Unknown;
        public ValveState Gas_Boost { get; } = ValveState.Unknown;

        internal ResponseDataGetValveStatus(Response.ResponseData rd)
        {
            if (rd == null)
                return;

            this.CommandTrace = rd.CommandTrace;
            this.ComplexResponse = rd.ComplexResponse;
            this.NoNameSpaceSchemaLocation = rd.NoNameSpaceSchemaLocation;
            this.Raw = rd.Raw;
            this.ResponseDataChoice = rd.ResponseDataChoice;
            this.ResponseDataType = rd.ResponseDataType;

            if (rd.ParameterList == null)
                return;
            // Entries 0, 1 and 2 are the water, normal-gas and boost-gas valves in that order.
            // Fewer than three entries leave all three valves Unknown.
            if (rd.ParameterList.Count < 3)
                return;

            this.H2O = (ValveState)Enum.Parse(typeof(ValveState), (string)this.ParameterList[0].ParamChoice);
            this.Gas_Normal = (ValveState)Enum.Parse(typeof(ValveState), (string)this.ParameterList[1].ParamChoice);
            this.Gas_Boost = (ValveState)Enum.Parse(typeof(ValveState), (string)this.ParameterList[2].ParamChoice);
        }
    
        /// <summary>
        /// These accessors return the raw valve text, which is useful when a name does not parse
        /// into ValveState.
        /// </summary>
        public string H2O_String => (string)this.ParameterList[0].ParamChoice;
        public string Gas_Normal_String => (string)this.ParameterList[1].ParamChoice;
        public string Gas_Boost_String => (string)this.ParameterList[2].ParamChoice;
        
    }




}
