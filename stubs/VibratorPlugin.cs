// Stand-in for the vibration plug-in: no device here, so a vibration is printed.
using System;

public class VibratorPlugin
{
    static readonly VibratorPlugin instance = new VibratorPlugin();

    public static VibratorPlugin GetInstance() => instance;

    public void SetDebug(int debug) { }

    public void Init() { }

    public void Vibrate(long milliseconds) => Console.WriteLine("[vibration] " + milliseconds + " ms");

    public void StopVibrate() { }
}
