// Does the Crestron control processor's part for the v1.3 module, or the module it is given: creates it, gives its
// parameters, runs FunctionMain, drives its inputs and reads its outputs by the module's own signal names.
using System;
using System.Linq;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_EPISODE_EA_RSP_V1_3;

namespace Example
{
    /// <summary>
    /// Every signal is found through the module's NAME__KIND__ constants, so the host keeps no
    /// table of its own. A name with no constant is unknown to Drive and makes Output throw.
    /// </summary>
    public class ModuleHost : IDisposable
    {
        // The size of the module's signal arrays, one element an output or input of the amplifier.
        const int ArraySize = 16;

        readonly SplusObject module;

        // outputChanged gets "NAME = VALUE" or "NAME[INDEX] = VALUE" at each change of an output.
        public ModuleHost(string ipAddress, string username, string password, Action<string> outputChanged, SplusObject module = null)
        {
            // With no module given, the v1.3 module is made here. A given module is used as it is,
            // and Dispose disposes it either way.
            module ??= new UserModuleClass_EPISODE_EA_RSP_V1_3("EPISODE_EA_RSP_V1_3", "1", CrestronStringEncoding.eEncodingASCII);
            this.module = module;
            // Initialise, give the parameters and hook the outputs before FunctionMain. That way
            // the module starts with its parameters, and no output change it makes from the start
            // is missed.
            module.LogosSplusInitialize();
            // The cast throws when the module has no constant for this parameter.
            module.m_ParameterList[(uint)Number("IP_ADDRESS", "Parameter")].UpdateValue(ipAddress);
            module.m_ParameterList[(uint)Number("USERNAME", "Parameter")].UpdateValue(username);
            module.m_ParameterList[(uint)Number("PASSWORD", "Parameter")].UpdateValue(password);
            // Name runs at each change, not once here, turning the number into NAME or
            // NAME[INDEX].
            foreach (var (number, output) in module.m_DigitalOutputList)
                output.Changed += value => outputChanged($"{Name(number, "DigitalOutput")} = {value}");
            foreach (var (number, output) in module.m_AnalogOutputList)
                output.Changed += value => outputChanged($"{Name(number, "AnalogSerialOutput")} = {value}");
            module.FunctionMain(null);
        }

        public void Dispose() { module.Dispose(); }

        // NAME or NAME INDEX pushes and releases a digital input, NAME INDEX VALUE sets an analog input.
        // Returns a short message when the line names no input or lacks an index or value, else null.
        public string Drive(string line)
        {
            // Runs of spaces count as one, and a blank line does nothing and gives null.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return null;
            string name = words[0];
            uint? digital = Number(name, "DigitalInput"), analog = Number(name, "AnalogSerialInput");
            if (digital == null && analog == null)
                return $"unknown input {name}";
            // A signal that is not an array keeps index 1, so its element is the constant's own
            // number.
            int index = 1;
            // The index word is read only for an array, and then it must be 1..16.
            if (IsArray(name) && (words.Length < 2 || !int.TryParse(words[1], out index) || index < 1 || index > ArraySize))
                return $"{name} needs an index 1..{ArraySize}";
            // An analog value is always the third word, so even an analog input that is not an
            // array needs an index word before it.
            if (digital != null)
            {
                // Array elements are numbered on from the constant: constant 10 and index 3 give
                // element 12.
                DigitalInput input = module.m_DigitalInputList[(uint)(digital + index - 1)];
                // High then low is one push and release, and it leaves the input low for the next
                // Drive.
                input.Value = 1;
                input.Value = 0;
            }
            else if (words.Length > 2 && ushort.TryParse(words[2], out ushort value))
                module.m_AnalogInputList[(uint)(analog + index - 1)].UshortValue = value;
            else
                return $"{name} needs an index and a value";
            return null;
        }

        // The value of an output, by name and, for an array, 1-based index.
        public ushort Output(string name, int index = 1)
        {
            // The index is not checked here. A name that is neither kind of output throws, since
            // the null number cannot be cast.
            if (Number(name, "DigitalOutput") is uint digital)
                return module.m_DigitalOutputList[(uint)(digital + index - 1)].Value;
            return module.m_AnalogOutputList[(uint)(Number(name, "AnalogSerialOutput") + index - 1)].Value;
        }

        // The number the module's NAME__KIND__ constant gives, null when it has none.
        uint? Number(string name, string kind)
        {
            // Only private static fields are searched. A field of any other name gives null.
            return (uint?)module.GetType().GetField($"{name}__{kind}__", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
        }

        bool IsArray(string name)
        {
            // An array signal's field has a generic type. A name with no instance field of that
            // name throws.
            return module.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).FieldType.IsGenericType;
        }

        // The name of the output with that number: the kind's constant with the highest number up to it.
        string Name(uint number, string kind)
        {
            // With OUTPUT_VOLUME__AnalogSerialOutput__ = 20, number 22 gives OUTPUT_VOLUME[3]. A
            // number below every constant of the kind leaves no field, and the lines below throw.
            FieldInfo signal = module.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                .Where(field => field.Name.EndsWith($"__{kind}__") && (uint)field.GetValue(null) <= number)
                .MaxBy(field => (uint)field.GetValue(null));
            // Drops the suffix: the kind plus its two pairs of underscores, 4 characters.
            string name = signal.Name[..^(kind.Length + 4)];
            return IsArray(name) ? $"{name}[{number - (uint)signal.GetValue(null) + 1}]" : name;
        }
    }
}
