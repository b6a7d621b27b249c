// The jobs of the v1.3 module, and of v1.2 where they run through its own lines, through the example's ModuleHost,
// the Crestron stand-in and the amplifier stand-in on 127.0.0.1:8080. Port 8080 is fixed, so all tests sit in this
// one class and run one at a time.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Crestron.Logos.SplusObjects;
using EpisodeAmp;
using Example;
using UserModule_EPISODE_EA_RSP_V1_2;
using Xunit;

public class ModuleTests : IDisposable
{
    /// <summary>
    /// Each test swaps Console.Out for trace so the module's traces can be searched, and Dispose
    /// puts it back.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter trace = new StringWriter();
    Amplifier amplifier;
    ModuleHost host;

    public ModuleTests() { Console.SetOut(trace); }

    public void Dispose()
    {
        host?.Dispose();
        amplifier?.Dispose();
        Console.SetOut(console);
    }

    void StartModule(string password, int version = 3)
    {
        // Null leaves ModuleHost to make the v1.3 module.
        SplusObject module = version == 2 ? new UserModuleClass_EPISODE_EA_RSP_V1_2("EPISODE_EA_RSP_V1_2", "1", CrestronStringEncoding.eEncodingASCII) : null;
        // Outputs are read through Output, so the change callback does nothing.
        host = new ModuleHost("127.0.0.1", "admin", password, change => { }, module);
    }

    // The amplifier, with power 1, output 2 on input 9 and output 16 muted, so that the start-up feedback differs
    // from the module's zeros.
    void StartAmplifier()
    {
        amplifier = new Amplifier("admin", "secret");
        amplifier.Power = 1;
        amplifier.Source[1] = 9;
        amplifier.Mute[15] = 1;
    }

    // v1.2 has no OUTPUT_MUTE: the last start-up feedback it shows is the volumes.
    void StartLoggedIn(int version = 3)
    {
        StartAmplifier();
        StartModule("secret", version);
        Poll(() => version == 2 ? host.Output("OUTPUT_VOLUME", 16) == 50 : host.Output("OUTPUT_MUTE", 16) == 1);
    }

    // What the module traced so far; Console.SetOut's writer locks itself for each write.
    string Traced()
    {
        lock (Console.Out)
            return trace.ToString();
    }

    static void Poll(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            // The condition is checked every 20 ms, and the test fails after 10 seconds.
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void LoginGivesStartUpFeedback()
    {
        StartAmplifier();
        // Index 2 is output 3, since the amplifier's arrays are 0-based.
        amplifier.Volume[2] = 30;
        StartModule("secret");
        Poll(() => host.Output("OUTPUT_MUTE", 16) == 1);
        Assert.Equal(1, host.Output("POWER_STATE"));
        Assert.Equal(9, host.Output("OUTPUT_SOURCE", 2));
        // Output 16 keeps the amplifier's own default, input 16.
        Assert.Equal(16, host.Output("OUTPUT_SOURCE", 16));
        Assert.Equal(30, host.Output("OUTPUT_VOLUME", 3));
        Assert.Equal(50, host.Output("OUTPUT_VOLUME", 1));
    }

    [Fact]
    public void PowerOnAndOff()
    {
        StartLoggedIn();
        Assert.Null(host.Drive("POWER_OFF"));
        Poll(() => amplifier.Power == 0);
        Assert.Null(host.Drive("POWER_ON"));
        Poll(() => amplifier.Power == 1);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void RoutingInEitherOrder(int version)
    {
        StartLoggedIn(version);
        // Output 2 is Source[1] on the amplifier.
        host.Drive("SELECT_OUTPUT 2");
        host.Drive("SELECT_INPUT 5");
        Poll(() => amplifier.Source[1] == 5);
        host.Drive("SELECT_INPUT 7");
        host.Drive("SELECT_OUTPUT 4");
        Poll(() => amplifier.Source[3] == 7);
    }

    [Fact]
    public void VolumeLevel()
    {
        StartLoggedIn();
        host.Drive("SET_OUTPUT_VOLUME 2 40");
        Poll(() => amplifier.Volume[1] == 40);
        Assert.Equal(40, host.Output("OUTPUT_VOLUME", 2));
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void VolumeStepsShowTheNewLevelOnRelease(int version)
    {
        StartLoggedIn(version);
        host.Drive("OUTPUT_VOLUME_UP 2");
        host.Drive("OUTPUT_VOLUME_DOWN 3");
        // Both outputs start at the amplifier's default of 50, so one step gives 51 and 49.
        Poll(() => host.Output("OUTPUT_VOLUME", 2) == 51 && host.Output("OUTPUT_VOLUME", 3) == 49);
        Assert.Equal(51, amplifier.Volume[1]);
        Assert.Equal(49, amplifier.Volume[2]);
    }

    [Fact]
    public void MuteOnOffAndToggle()
    {
        StartLoggedIn();
        host.Drive("MUTE_OUTPUT_ON 3");
        Poll(() => amplifier.Mute[2] == 1);
        Assert.Equal(1, host.Output("OUTPUT_MUTE", 3));
        host.Drive("MUTE_OUTPUT_OFF 3");
        Poll(() => amplifier.Mute[2] == 0);
        Assert.Equal(0, host.Output("OUTPUT_MUTE", 3));
        // Toggling from the unmuted state just set must give 1.
        host.Drive("TOGGLE_MUTE_OUTPUT 3");
        Poll(() => amplifier.Mute[2] == 1);
        Assert.Equal(1, host.Output("OUTPUT_MUTE", 3));
    }

    // The amplifier's 402 makes the module log in again, and fail again; nothing reaches the amplifier.
    [Fact]
    public void WrongPasswordSetsNoFeedbackAndPowerOnChangesNothing()
    {
        StartAmplifier();
        amplifier.Power = 0;
        StartModule("wrong");
        Poll(() => Traced().Contains("Failed to login!"));
        host.Drive("POWER_ON");
        // Three parts means the message has been traced twice.
        Poll(() => Traced().Split("Failed to login!").Length == 3);
        Assert.Equal(0, amplifier.Power);
        Assert.Equal(0, host.Output("OUTPUT_SOURCE", 2));
    }

    // A route clears both selections. What the module sends after a power command reaches the amplifier after
    // what it sent before, so the power change shows that nothing was sent.
    [Fact]
    public void OneSelectionAloneSendsNothing()
    {
        StartLoggedIn();
        host.Drive("SELECT_OUTPUT 3");
        host.Drive("SELECT_INPUT 5");
        Poll(() => amplifier.Source[2] == 5);
        host.Drive("SELECT_OUTPUT 4");
        host.Drive("POWER_OFF");
        Poll(() => amplifier.Power == 0);
        // Output 4 still has its default input 4, so the lone SELECT_OUTPUT sent nothing.
        Assert.Equal(4, amplifier.Source[3]);
        host.Drive("SELECT_INPUT 6");
        Poll(() => amplifier.Source[3] == 6);
        host.Drive("SELECT_INPUT 7");
        host.Drive("POWER_ON");
        Poll(() => amplifier.Power == 1);
        // Still 6, so the lone SELECT_INPUT 7 sent nothing.
        Assert.Equal(6, amplifier.Source[3]);
    }

    [Fact]
    public void ModuleStartedBeforeTheAmplifierLogsInOnceItIsUp()
    {
        StartModule("secret");
        // The module fails while no amplifier listens. The feedback polled below shows it
        // connected once the amplifier was up.
        Poll(() => Traced().Contains("Connection Failed"));
        StartAmplifier();
        Poll(() => host.Output("OUTPUT_MUTE", 16) == 1);
    }
}
