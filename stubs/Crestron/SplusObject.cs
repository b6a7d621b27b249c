// Stand-in for the Crestron SIMPL+ runtime (Crestron.Logos.SplusObjects), which no registry serves: the module
// base class and string type, with only the members the two SIMPL+ module files call, plus what a host needs
// to give parameters, drive inputs and watch outputs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII }

    // A SIMPL+ string: a text buffer cut to its maximum length.
    public class CrestronString
    {
        readonly int maximumLength;
        string value = "";

        public CrestronString(CrestronStringEncoding encoding, int maximumLength, SplusObject owner)
        {
            this.maximumLength = maximumLength;
        }

        CrestronString(string text)
        {
            maximumLength = text.Length;
            value = text;
        }

        public void UpdateValue(CrestronString text)
        {
            value = text.ToString();
            if (value.Length > maximumLength)
                value = value[..maximumLength];
        }

        public override string ToString() { return value; }
        public override bool Equals(object other) { return other is CrestronString text && text.value == value; }
        public override int GetHashCode() { return value.GetHashCode(); }

        public static implicit operator CrestronString(string text) { return new CrestronString(text); }
        public static bool operator ==(CrestronString a, CrestronString b) { return a?.value == b?.value; }
        public static bool operator !=(CrestronString a, CrestronString b) { return !(a == b); }
    }

    // A string parameter; the host gives its value with UpdateValue before FunctionMain.
    public class StringParameter : CrestronString
    {
        public StringParameter(uint number, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, 255, owner) { }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public abstract class SplusObject : IDisposable
    {
        // Held while any of the module's code runs, so that its handlers run one at a time, as on a processor.
        readonly object running = new object();
        readonly CancellationTokenSource stopping = new CancellationTokenSource();

        public readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        public readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        public readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        public readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        public readonly Dictionary<uint, StringParameter> m_ParameterList = new Dictionary<uint, StringParameter>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType) { }

        public abstract object FunctionMain(object __obj__);
        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        internal CancellationToken Stopping { get { return stopping.Token; } }

        // The host unloads the module: its sockets close and stop reconnecting.
        public void Dispose() { stopping.Cancel(); }

        protected void MakeString(CrestronString destination, string format, params object[] args)
        {
            destination.UpdateValue(string.Format(format, args));
        }

        // Writes source into destination from the 1-based position on.
        protected void SetString(CrestronString source, int position, CrestronString destination)
        {
            string text = destination.ToString().PadRight(position - 1), written = source.ToString();
            int end = position - 1 + written.Length;
            destination.UpdateValue(text[..(position - 1)] + written + (text.Length > end ? text[end..] : ""));
        }

        protected void Trace(string format, params object[] args) { Console.Write(format, args); }

        protected SplusExecutionContext SplusFunctionMainStartCode() { return SplusThreadStartCode(null); }

        protected SplusExecutionContext SplusThreadStartCode(object args)
        {
            Monitor.Enter(running);
            return new SplusExecutionContext();
        }

        protected void ObjectFinallyHandler(object args = null) { Monitor.Exit(running); }

        protected void ObjectCatchHandler(Exception e) { Console.WriteLine(e); }

        // The host runs FunctionMain once the module is initialised and its parameters are given.
        protected void WaitForInitializationComplete() { }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }

        // The modules' NVRAM structures hold no members, so there is nothing to keep.
        public void PopulateCustomAttributeList(bool value) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool value1, bool value2) { }
    }
}
