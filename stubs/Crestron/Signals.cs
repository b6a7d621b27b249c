// Stand-in for the Crestron SIMPL+ runtime's signals (Crestron.Logos.SplusObjects), which no registry serves:
// the inputs the host drives, which run the module's handlers, and the outputs whose changes the host sees.
using System;
using System.Collections.Generic;

namespace Crestron.Logos.SplusObjects
{
    /// <summary>
    /// Inputs run their handler lists on the thread that sets them. A digital input runs them only
    /// when it crosses between zero and nonzero, using OnDigitalPush or OnDigitalRelease. An analog
    /// input runs them on every set, even an unchanged one. Each handler gets the 1-based position,
    /// number minus arrayBase plus one. Outputs raise Changed only for a differing value.
    /// </summary>
    public class InputChangeHandlerWrapper
    {
        internal readonly Func<object, object> Handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool option) { Handler = handler; }

        internal static void Run(List<InputChangeHandlerWrapper> handlers, int arrayIndex)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
                wrapper.Handler(new SignalEventArgs(arrayIndex));
        }
    }

    public class SignalEventArgs : EventArgs
    {
        internal readonly int ArrayIndex;

        internal SignalEventArgs(int arrayIndex) { ArrayIndex = arrayIndex; }
    }

    public class DigitalInput
    {
        readonly int arrayIndex;
        ushort value;
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public readonly List<InputChangeHandlerWrapper> OnDigitalRelease = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint number, SplusObject owner) : this(number, number, owner) { }
        public DigitalInput(uint number, uint arrayBase, SplusObject owner) { arrayIndex = (int)(number - arrayBase) + 1; }

        // Set by the host: going high runs OnDigitalPush, going low OnDigitalRelease.
        public ushort Value
        {
            get { return value; }
            set
            {
                if ((value != 0) == (this.value != 0))
                    return;
                this.value = value;
                InputChangeHandlerWrapper.Run(value != 0 ? OnDigitalPush : OnDigitalRelease, arrayIndex);
            }
        }
    }

    public class AnalogInput
    {
        readonly int arrayIndex;
        ushort value;
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

        public AnalogInput(uint number, uint arrayBase, SplusObject owner) { arrayIndex = (int)(number - arrayBase) + 1; }

        // Set by the host: runs OnAnalogChange.
        public ushort UshortValue
        {
            get { return value; }
            set
            {
                this.value = value;
                InputChangeHandlerWrapper.Run(OnAnalogChange, arrayIndex);
            }
        }

        public short ShortValue { get { return (short)value; } }
    }

    public abstract class Output
    {
        ushort value;

        // Lets the host see each change of the output.
        public event Action<ushort> Changed;

        public ushort Value
        {
            get { return value; }
            set
            {
                if (value == this.value)
                    return;
                this.value = value;
                Changed?.Invoke(value);
            }
        }
    }

    public class DigitalOutput : Output
    {
        public DigitalOutput(uint number, SplusObject owner) { }
    }

    public class AnalogOutput : Output
    {
        public AnalogOutput(uint number, SplusObject owner) { }
    }

    // An array of signals, 1-based as in SIMPL+.
    public class InOutArray<T>
    {
        readonly T[] items;

        public InOutArray(uint size, SplusObject owner) { items = new T[size]; }

        public T this[long index]
        {
            get { return items[index - 1]; }
            set { items[index - 1] = value; }
        }
    }
}
